using System.Runtime.CompilerServices;

// i test usano CDCoordSys, interno al modulo
[assembly: InternalsVisibleTo("Quatania.Tests")]
