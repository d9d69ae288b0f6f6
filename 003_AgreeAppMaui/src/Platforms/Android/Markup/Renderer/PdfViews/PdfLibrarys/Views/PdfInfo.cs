/*
 * Holds the scroll and zoom state of the PDF canvas: the current scale, the scaled content width
 * and height, the canvas size and the page offset. Offsets are clamped to the content, and content
 * narrower than the canvas is centred with a negative X offset. ProgressScaleChanged recomputes
 * the scaled sizes from PdfFile, and OnScale keeps the pinch focus point fixed. PdfFile and the
 * canvas size must be set before scaling or page lookups.
 */
using System;
using Android.Graphics;
using Android.Util;
using AgreeAppMaui.Platforms.Android.Markup.Renderer.PdfViews.PdfLibrarys.Pdfs;

namespace AgreeAppMaui.Platforms.Android.Markup.Renderer.PdfViews.PdfLibrarys.Views;

public class PdfInfo
{
    public PointF OffSetPage { get; private set; } = new PointF(0, 0);
    public float MaxWidthCurrent { get; set; } = 0;
    public float TotalHeightCurrent { get; set; } = 0;
    public Size CanvasSize { get; private set; }
    public PdfFile PdfFile { get; set; }
    public PdfPaintConfig PdfPaint { get; private set; } = new PdfPaintConfig();
    public PdfScale PdfScale { get; private set; } = new PdfScale();

    /// <summary>
    /// Clamps to the range from 0 to the total height minus the canvas height. With a total of 3000
    /// and a canvas of 1000, an offset of 2500 becomes 2000 and -50 becomes 0. Content no taller
    /// than the canvas is pinned to 0.
    /// </summary>
    public void SetOffsetY(float offsetY)
    {
        if (TotalHeightCurrent <= CanvasSize.Height)
        {
            OffSetPage.Y = 0;
            return;
        }

        float minY = 0;
        float maxY = TotalHeightCurrent - (CanvasSize.Height);
        OffSetPage.Y = Math.Max(minY, Math.Min(maxY, offsetY));
    }

    /// <summary>
    /// Content narrower than the canvas is centred. With a width of 600 on a 1000 canvas, X becomes
    /// -200 whatever offset was asked for.
    /// </summary>
    private void SetOffsetX(float offsetX)
    {
        if (MaxWidthCurrent < CanvasSize.Width)
        {
            OffSetPage.X = (MaxWidthCurrent - CanvasSize.Width) / 2;
            return;
        }
        float minX = 0;
        float maxX = MaxWidthCurrent - (CanvasSize.Width);
        OffSetPage.X = Math.Max(minX, Math.Min(maxX, offsetX));
    }

    public void SetOffset(float newOffsetX, float newOffsetY)
    {
        SetOffsetX(newOffsetX);
        SetOffsetY(newOffsetY);
    }

    public void AdjustOffset(float deltaX, float deltaY)
    {
        SetOffsetY(OffSetPage.Y + deltaY);
        SetOffsetX(OffSetPage.X + deltaX);
    }

    public void ResetOffset()
    {
        SetOffsetY(0);
        SetOffsetX(0);
    }

    public void UpdateCanvasSize(Size newSize)
    {
        CanvasSize = newSize;
    }

    /// <summary>
    /// The new scale is the old one times the factor, clamped to the allowed range. With an X
    /// offset of 100, a focus of 200 and a scale change from 1 to 2, the result is
    /// (100+200)*2/1-200 = 400, so the content point under the finger stays under it.
    /// </summary>
    public void OnScale(float scaleFactor, float focusX, float focusY)
    {
        var originScale = PdfScale.CurrentScale;
        float currentScale = originScale * scaleFactor;

        if (currentScale >= PdfScale.MaxScale)
        {
            currentScale = PdfScale.MaxScale;
        }
        else if (currentScale <= PdfScale.MinScale)
        {
            currentScale = PdfScale.MinScale;
        }

        ProgressScaleChanged(currentScale);
        // When the content fits the canvas in either direction, zooming uses the canvas centre
        // instead of the finger.
        if (MaxWidthCurrent <= CanvasSize.Width || TotalHeightCurrent <= CanvasSize.Height)
        {
            // Center and Reset offset
            focusX = CanvasSize.Width / 2f;
            focusY = CanvasSize.Height / 2f;
        }

        // PdfScale.CurrentScale already holds the new scale at this point, so this ratio is new
        // scale divided by old scale.
        var newOffsetX = (OffSetPage.X + focusX) * PdfScale.CurrentScale / originScale - focusX;
        var newOffsetY = (OffSetPage.Y + focusY) * PdfScale.CurrentScale / originScale - focusY;
        SetOffset(newOffsetX, newOffsetY);
    }

    public void ProgressScaleChanged(float newScale)
    {
        PdfScale.SetCurrentScale(newScale);
        MaxWidthCurrent = PdfFile.PageMaxWidth * newScale;
        TotalHeightCurrent = PdfFile.GetTotatHeightMatchScale(newScale);
    }

    /// <summary>
    /// First resets the range to 1 to 4. For FIT_WIDTH, a canvas width of 1080 and a widest page of
    /// 540 give a scale of 2, with a range of 2 to 4.
    /// </summary>
    public void OnModeScaleChanged(PdfViewMode newMode)
    {
        PdfScale.ResetScaleRange();
        switch (newMode)
        {
            case PdfViewMode.ORIGINAL:
                ProgressScaleChanged(1);
                break;
            case PdfViewMode.FIT_WIDTH:
                var scaleNew = PdfScale.GetScaleToFitWidth(CanvasSize.Width, PdfFile.PageMaxWidth);
                ProgressScaleChanged(scaleNew);
                PdfScale.MinScale = scaleNew;
                PdfScale.MaxScale = scaleNew + 2;
                break;
        }
    }

    /// <summary>
    /// TotalSizePage heights are used as each page's running bottom edge. With bottoms at 1000,
    /// 2000 and 3000 at scale 1, an offset of 1500 gives page 1. An offset beyond all pages gives
    /// -1.
    /// </summary>
    public int GetPageFrom(float offsetY)
    {
        for (int page = 0; page < PdfFile.PageCount; page++)
        {
            var heightTemp = PdfFile.TotalSizePage[page].Height * PdfScale.CurrentScale;
            if (heightTemp > offsetY)
            {
                return page;
            }
        }
        return -1;
    }

    /// <summary>
    /// Starts with the part of pageFrom below the offset and adds the next pages' scaled heights
    /// until the canvas height is exceeded. The result is an exclusive end index of at most
    /// PageCount. With pageFrom 1 ending at 2000, an offset of 1500, a canvas of 1000 and page 2 of
    /// height 1000, it returns 3.
    /// </summary>
    public int GetPageTo(int pageFrom, float offsetY)
    {
        var heightTempPageFrom = PdfFile.TotalSizePage[pageFrom].Height * PdfScale.CurrentScale;
        float heightTemp = -(offsetY - heightTempPageFrom);

        var pageTo = pageFrom + 1;

        while (heightTemp <= CanvasSize.Height && pageFrom < PdfFile.PageCount - 1)
        {
            if (pageTo > PdfFile.PageCount - 1)
            {
                return pageTo;
            }
            heightTemp += (PdfFile.SizePages[pageTo].Height * PdfScale.CurrentScale);

            pageTo++;
        }
        return pageTo;
    }

    /// <summary>
    /// Returns the running height that ends before the page, without the current scale applied.
    /// Page 0 returns 0.
    /// </summary>
    public float GetPageOffSetCurrent(int page)
    {
        if (page == 0)
        {
            return page;
        }

        return PdfFile.TotalSizePage[page - 1].Height;
    }

    /// <summary>
    /// Each of the four edge tests is inclusive, so a touch exactly on an edge counts as inside.
    /// </summary>
    public bool CheckInSide(RectF bound, float fingerX, float fingerY)
    {
        var maxBit = 4;
        var sideBi = 0;
        //Left
        if (bound.Left <= fingerX)
        {
            sideBi++;
        }

        //Top
        if (bound.Top <= fingerY)
        {
            sideBi++;
        }

        //Right
        if (bound.Right >= fingerX)
        {
            sideBi++;
        }

        //Bottom
        if (bound.Bottom >= fingerY)
        {
            sideBi++;
        }

        return sideBi == maxBit;
    }

    public bool IsVaild(StateView stateView)
    {
        return stateView is not (StateView.NONE or StateView.LOADING);
    }

    /// <summary>
    /// MaxWidthCurrent becomes positive only after a scale has been applied to a loaded file.
    /// </summary>
    public bool HasDocument()
    {
        return MaxWidthCurrent > 0;
    }

    public SizeF GetSizePageMatchScale(int i)
    {
        var width = PdfFile.SizePages[i].Width * PdfScale.CurrentScale;
        var height = PdfFile.SizePages[i].Height * PdfScale.CurrentScale;
        return new(width, height);
    }
}
