#pragma warning disable 1591

namespace YourSign.Android {

	public class Resource : global::_Microsoft.Android.Resource.Designer.Resource
	{
		public Resource () : base()
		{
		}
	}
}
