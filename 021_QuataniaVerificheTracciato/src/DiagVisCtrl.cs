using System.Windows.Forms;

namespace Quatania.VerificheTracciato
{
    // spunte dell'albero tracciato -> scenario -> calcolo
    public static class DiagVisCtrl
    {
        // i figli (e i loro figli) prendono la spunta del nodo
        public static void checkFigli(TreeNode nodo)
        {
            foreach (TreeNode figlio in nodo.Nodes)
            {
                figlio.Checked = nodo.Checked;
                checkFigli(figlio);
            }
        }

        // un padre è spuntato quando lo sono tutti i suoi figli, fino alla radice
        public static void checkPadre(TreeNode nodo)
        {
            for (TreeNode padre = nodo.Parent; padre != null; padre = padre.Parent)
            {
                bool tutti = true;
                foreach (TreeNode figlio in padre.Nodes)
                    tutti &= figlio.Checked;
                padre.Checked = tutti;
            }
        }
    }
}
