using System.Runtime.CompilerServices;

// i test leggono le impostazioni, interne al modulo
[assembly: InternalsVisibleTo("Quatania.Tests")]
