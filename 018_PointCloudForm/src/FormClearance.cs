/*
 * Builds a window with the typical-section image docked right at 320 px and the view filling the
 * rest, linking the view to the section control.
 */
using System.Drawing;
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;

namespace PointCloudForm
{
    /// <summary>
    /// finestra della sagoma limite: la vista lungo il tracciato (UserControlView) e la sezione
    /// della stazione corrente (UserControlSectionImg)
    /// </summary>
    public class FormClearance : Form
    {
        private UserControlView userControlView1;
        private UserControlSectionImg userControlSectionImg1;

        public FormClearance( CleaData cleadata, IDizionarioMgd diz )
        {
            Text = diz.TrMsg( "Sagoma limite da nuvola di punti" );
            ClientSize = new Size( 800, 330 );
            userControlSectionImg1 = new UserControlSectionImg { Dock = DockStyle.Right, Width = 320, Sezionetipo = cleadata._secpolylist };
            userControlView1 = new UserControlView { Dock = DockStyle.Fill, Cleadata = cleadata, Sectionview = userControlSectionImg1 };
            // The Fill view is added first so the right-docked section, later in the collection,
            // claims its edge before the view takes the remainder.
            Controls.Add( userControlView1 );
            Controls.Add( userControlSectionImg1 );
            // Runs last, once Cleadata and Sectionview are set.
            userControlView1.DataInitialize( );
        }
    }
}
