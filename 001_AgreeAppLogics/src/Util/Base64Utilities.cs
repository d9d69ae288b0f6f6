/*
 * Converts between Base64 strings, byte arrays, PDF files and ImageSource objects, and estimates
 * the decoded byte size of a Base64 string without decoding it. Reading an ImageSource back works
 * only for stream-backed sources.
 */
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Util;

public static class Base64Utilities
{
    public static ImageSource Base64ToImageSource(string base64)
    {
        // Convert.FromBase64String throws FormatException on input that isn't valid Base64, and
        // the exception reaches the caller.
        var imageByteArray = Convert.FromBase64String(base64);
        // The factory wraps the same captured array in a new MemoryStream on each call, so the
        // image can be read more than once.
        return ImageSource.FromStream(() => new MemoryStream(imageByteArray));
    }

    public static ImageSource ByteArrayToImageSource(byte[] byteArray)
    {
        return ImageSource.FromStream(() => new MemoryStream(byteArray));
    }

    public static async Task<string?> ImageSourceToBase64(ImageSource imageSource)
    {
        // Only stream-backed sources can be read back, so file, URI and other source kinds return
        // null.
        if (imageSource is StreamImageSource streamImageSource)
        {
            using var stream = await streamImageSource.Stream(CancellationToken.None);
            using var memoryStream = new MemoryStream();
            await stream.CopyToAsync(memoryStream);
            var byteArray = memoryStream.ToArray();
            return Convert.ToBase64String(byteArray);
        }

        return null;
    }

    /// <summary>
    /// PDFファイルパスをBase64に変換する
    /// </summary>
    /// <param name="pathPdf"></param>
    /// <returns></returns>
    public static string? PdfFileToBase64(string pathPdf)
    {
        // A missing path returns null rather than throwing.
        if (!File.Exists(pathPdf))
        {
            return null;
        }

        var bytes = File.ReadAllBytes(pathPdf);
        return Convert.ToBase64String(bytes);
    }
    
    /// <summary>
    /// base64形式の文字列からファイルサイズを計算します。
    /// パディング処理（文字列の末尾にあるイコールの数）を考慮して、より正確なファイルサイズを計算します。
    /// Base64は、3バイトのデータを4文字のアルファベットに変換します。
    /// さらに、データ長が3の倍数ではない場合、文字列の末尾にパディング文字「=」が追加されます。
    /// この関数では、`base64.Length * 3 / 4`でおおよそのバイト数を計算した後、
    /// 末尾のイコール記号が何個あるかに応じて調整を行います。
    /// </summary>
    /// <param name="base64"></param>
    /// <returns></returns>
    public static long CalculatorSizeFileFromBase64(string base64)
    {
        // Whitespace-only input also returns 0.
        if (string.IsNullOrEmpty(base64) || string.IsNullOrWhiteSpace(base64))
        {
            return 0;
        }

        // Example: a 4-character string ending in a single "=" gives 4*3/4 = 3, and the branch
        // below lowers it to 2 bytes. The result is exact only for unwrapped Base64 with no line
        // breaks.
        var sizeInBytes = (long)(base64.Length * 3 / 4);

        // 末尾のイコール記号が何個あるかを確認
        if (base64.EndsWith("=="))
        {
            sizeInBytes -= 2; // イコール記号が２つの場合、サイズを2バイト減らす
        }
        else if (base64.EndsWith("="))
        {
            sizeInBytes -= 1; // イコール記号が１つの場合、サイズを1バイト減らす
        }

        return sizeInBytes; // バイト単位のサイズを返す
    }
}
