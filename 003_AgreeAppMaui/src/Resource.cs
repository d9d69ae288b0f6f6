/*
 * Exposes Android's generated resource constants under this project's namespace by inheritance.
 */
namespace AgreeAppMaui;

public class Resource : _Microsoft.Android.Resource.Designer.ResourceConstant
{
}
