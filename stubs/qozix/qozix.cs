// Stand-in for the com.qozix library: FliesMangaer.cs and FlyMovements.cs import it and use nothing from it.
namespace com.qozix
{
	// An empty namespace is not visible from another assembly (`using com.qozix;` then fails with
	// CS0246), so it holds this one unused type.
	internal static class Placeholder
	{
	}
}
