/*
 * Template fill field kinds numbered 0 to 5 and 7; the value 6 has no member.
 */
namespace AgreeApp.Logics.Enums
{
    public enum TemplateFillFieldType
    {
        Image = 0,
        Freetext = 1,
        Checkbox = 2,
        DocumentEmbededText = 3,
        DocumentEmbededCheckbox = 4,
        DocumentEmbeddedLabel = 5,
        DocumentEmbeddedCalendar = 7
    }
}
