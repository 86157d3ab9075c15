using System.Runtime.CompilerServices;

// CommonUtils (internal) serve anche alla finestra di CDLabelsAPP
[assembly: InternalsVisibleTo("CDLabelsAPP")]
