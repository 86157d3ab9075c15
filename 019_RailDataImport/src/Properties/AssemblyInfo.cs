using System.Runtime.CompilerServices;

// i test leggono ImportMgr e le impostazioni, interni al modulo
[assembly: InternalsVisibleTo("Quatania.Tests")]
