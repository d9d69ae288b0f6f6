/*
 * Checks shared view helpers in isolation after a boot. These are the date converter, which
 * formats according to a format kept in storage, a trim-aware text validator, and the design-size
 * markup extension, which scales numbers into the type of the target property.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Ioc;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Views.Converters;
using AgreeApp.Views.Markup.Behavior.Validators;
using AgreeApp.Views.Markup.Extension;
using Xunit;

namespace AgreeApp.Tests;

/// <summary>Rules of the views' shared parts: the signer-date format, text validation, design sizes.</summary>
public class ViewRulesTests(ServerFixture server) : AppTest(server)
{
	[Fact]
	public async Task DateTimeFormat_FollowsStoredFormat_TextThatIsNoDatePassesThrough()
	{
		Boot();
		var storage = Ioc.Current.Resolve<IStorageService>();
		var converter = DateTimeFormatConverter.Instance;
		var date = new DateTime(2025, 3, 4, 10, 5, 0);
		// The finally block restores YearMonthDay in storage and reinitializes the converter, so
		// later code sees the default format even if an assertion fails.
		try
		{
			await storage.SetAsync<DateFormatType?>(DateTimeFormatConverter.StorageKey, DateFormatType.DayMonthYearEN);
			await converter.Initialize(storage);
			// Values arrive as [value, format]. A null format falls back to the stored format, and
			// the parameter "true" adds the time.
			Assert.Equal("04 Mar 2025", converter.Convert([date, null], typeof(string), null, null));
			Assert.Equal("04 Mar 2025 10:05", converter.Convert([date, null], typeof(string), "true", null));
			// A date string is parsed when it comes with the converter's current format.
			Assert.Equal("04 Mar 2025", converter.Convert(["2025-03-04T10:05:00", converter.Format], typeof(string), null, null));
			// Text that cannot be parsed as a date is returned unchanged, and a null value gives
			// an empty string.
			Assert.Equal("not a date", converter.Convert(["not a date", null], typeof(string), null, null));
			Assert.Equal(string.Empty, converter.Convert([null, null], typeof(string), null, null));
		}
		finally
		{
			await storage.SetAsync<DateFormatType?>(DateTimeFormatConverter.StorageKey, DateFormatType.YearMonthDay);
			await converter.Initialize(storage);
		}
		// After the restore, the same date formats as "2025/03/04".
		Assert.Equal("2025/03/04", converter.Convert([date, null], typeof(string), null, null));
	}

	[Fact]
	public void TextValidation_TrimsBeforeCountingMinimumLength()
	{
		Boot();
		// With Trim set, length is counted after trimming.
		var behavior = new TextValidationBehavior { MinimumLength = 2, DecorationFlags = TextDecorationFlags.Trim };
		var entry = new Entry();
		entry.Behaviors.Add(behavior);
		// "  a  " trims to "a", one character, which is below the minimum of 2.
		entry.Text = "  a  ";
		Assert.False(behavior.IsValid);
		// " ab " trims to "ab", two characters, which meets the minimum.
		entry.Text = " ab ";
		Assert.True(behavior.IsValid);
		behavior.DecorationFlags = TextDecorationFlags.None;
		// With no decoration, "  a" counts all three characters, so it passes.
		entry.Text = "  a";
		Assert.True(behavior.IsValid);
	}

	[Fact]
	public void DynamicSize_ScalesDesignSizes_IntoTheTargetPropertysType()
	{
		Boot();
		// Expected values are computed with the same CalculateSize, so the test checks parsing and
		// the result type, not the scale factor.
		double S(double size) => DynamicSize.CalculateSize(size);
		object Provide(string value, object target, object property) =>
			new DynamicSize { Value = value }.ProvideValue(new Target(target, property));
		// Four numbers map to left, top, right and bottom, while two numbers map to horizontal and
		// vertical.
		Assert.Equal(new Thickness(S(20), S(9), S(20), S(9)), Provide("20, 9, 20, 9", new Label(), View.MarginProperty));
		Assert.Equal(new Thickness(S(4), S(8)), Provide("4,8", new Label(), View.MarginProperty));
		Assert.Equal(new GridLength(S(45)), Provide("45", new RowDefinition(), RowDefinition.HeightProperty));
		// No target property is passed here, so the test expects the Setter's own Property to
		// decide that a Thickness is produced.
		Assert.Equal(new Thickness(S(12)), Provide("12", new Setter { Property = Layout.PaddingProperty }, null));
		Assert.Equal(new CornerRadius(S(10)), Provide("10", new Microsoft.Maui.Controls.Shapes.RoundRectangle(), RoundRectangleCornerProperty));
		Assert.Equal(S(14), Provide("14", new Label(), Label.FontSizeProperty));
	}

	static readonly BindableProperty RoundRectangleCornerProperty = Microsoft.Maui.Controls.Shapes.RoundRectangle.CornerRadiusProperty;

	/// <summary>
	/// A minimal service provider for ProvideValue. It returns itself for IProvideValueTarget and
	/// null for every other service type.
	/// </summary>
	sealed class Target(object target, object property) : IServiceProvider, IProvideValueTarget
	{
		public object TargetObject => target;
		public object TargetProperty => property;
		public object GetService(Type serviceType) => serviceType == typeof(IProvideValueTarget) ? this : null;
	}
}
