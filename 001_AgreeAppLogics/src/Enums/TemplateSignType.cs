/*
 * Template sign kinds 0, 1, 2 and 6: Image, Freetext, Checkbox, Calendar.
 */
namespace AgreeApp.Logics.Enums
{
    public enum TemplateSignType
    {
        Image = 0,
        Freetext = 1,
        Checkbox = 2,
        Calendar = 6
    }
}
