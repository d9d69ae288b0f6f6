/*
 * Holds one integer index that Refit names by the alias given below.
 */
using Refit;

namespace AgreeApp.Logics.Infrastructure.Network.Refit;

public class ParallelInfo
{
	[AliasAs("AgreeApp.Logics.Infrastructure.Networking.Refit.ParallelKey")]
	public int Index { get; set; }
}
