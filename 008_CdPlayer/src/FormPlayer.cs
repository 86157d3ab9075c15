/*
 * Lists the tutorial catalogue as a tree, with one node per category and one child per entry, and
 * shows the credits text below it. Opening an entry passes its address to the system's default
 * handler.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;

namespace CdPlayer
{
    // the tutorials by category (open one with a double click or Enter) and the credits
    public class FormPlayer : Form
    {
        TreeView elenco = new TreeView { Name = "elenco", Dock = DockStyle.Fill };
        TextBox crediti = new TextBox { Name = "crediti", Dock = DockStyle.Bottom, Height = 90, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };

        public FormPlayer(VideoData vd, IDizionarioMgd diz)
        {
            Text = diz.TrMsg("CDPlayer - Tutorial");
            Width = 520;
            Height = 480;
            foreach (VideoElement ve in vd.VideoList)
            {
                // Nodes[key] gives null when no node has that key, so each category node is
                // created once, keyed and titled by the category, and its entries keep catalogue
                // order under it.
                TreeNode cat = elenco.Nodes[ve.Categoria] ?? elenco.Nodes.Add(ve.Categoria, ve.Categoria);
                cat.Nodes.Add(new TreeNode(ve.Descrizione) { Tag = ve });
            }
            elenco.ExpandAll();
            crediti.Text = vd.CreditsText;
            elenco.NodeMouseDoubleClick += (s, e) => Apri(e.Node);
            elenco.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) Apri(elenco.SelectedNode); };
            Controls.Add(elenco);
            Controls.Add(crediti);
        }

        void Apri(TreeNode nodo)
        {
            // Category nodes carry no VideoElement and a null node is ignored, so Enter on a
            // category does nothing.
            if (!(nodo?.Tag is VideoElement ve))
                return;
            // Mono's shell start opens no address: there the desktop's opener does
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                Process.Start("xdg-open", ve.Url);
            else
                Process.Start(ve.Url);
        }
    }
}
