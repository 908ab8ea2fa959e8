using System.Runtime.CompilerServices;

// ExtendedWWW is internal; the tests drive it as the toolkit's own code would.
[assembly: InternalsVisibleTo("Tests")]
