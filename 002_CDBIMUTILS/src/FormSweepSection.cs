/*
 * Loads named closed profiles from a JSON file and lets the user pick one and a layer. The form
 * stays empty if the file is missing. After the dialog has closed with OK, a section and a
 * non-blank layer, Estrudi asks for a path polyline. It places a copy of the profile across the
 * path at every usable vertex, lofts the copies into a solid, erases them, and tags the solid with
 * the path length as xdata. The 1 or 0 that Estrudi returns is not used by the handler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.CDTranslatorMgd;
using Quatania.GenericDatoMgd;

namespace CDBIMUTILS
{
  /// <summary>
  /// Sweep of a section along a path: the sections are the closed profiles of
  /// CDBIM\SweepSections.json in the CD folder (name: points x, y; x to the right of the path, y up).
  /// On OK a path polyline is picked; the profile, placed across the path at each vertex, is lofted
  /// into a solid on the chosen layer, with the CD_BIM xdata (length = path length).
  /// </summary>
  public class FormSweepSection : Form
  {
    private readonly IDizionarioMgd diz;
    /// <summary>
    /// Section name to its points, each an array of x and y.
    /// </summary>
    private readonly Dictionary<string, double[][]> sezioni = new Dictionary<string, double[][]>();
    private readonly ListBox lista = new ListBox { Name = "lista", Dock = DockStyle.Fill };
    private readonly TextBox tb_layer = new TextBox { Name = "tb_layer", Dock = DockStyle.Bottom, Text = "BIM_SWEEP" };

    public FormSweepSection(IDizionarioMgd _diz, string cdPath)
    {
      diz = _diz;
      Text = diz.TrMsg("Estrusione di una sezione lungo un percorso");
      Size = new System.Drawing.Size(340, 360);
      StartPosition = FormStartPosition.CenterParent;
      string file = Path.Combine(cdPath, "CDBIM\\SweepSections.json");
      if (File.Exists(file))
        sezioni = JsonConvert.DeserializeObject<Dictionary<string, double[][]>>(File.ReadAllText(file));
      lista.Items.AddRange(sezioni.Keys.ToArray());
      if (lista.Items.Count > 0)
        lista.SelectedIndex = 0;
      Button b_ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
      Button b_cancel = new Button { Text = diz.TrMsg("Annulla"), DialogResult = DialogResult.Cancel };
      FlowLayoutPanel basso = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
      basso.Controls.AddRange(new Control[] { b_cancel, b_ok });
      AcceptButton = b_ok;
      CancelButton = b_cancel;
      Controls.Add(lista);
      Controls.Add(new Label { Text = diz.TrMsg("Sezioni"), Dock = DockStyle.Top });
      Controls.Add(new Label { Text = diz.TrMsg("Layer"), Dock = DockStyle.Bottom });
      Controls.Add(tb_layer);
      Controls.Add(basso);
      // FormClosed, not FormClosing, so the path is picked after the dialog is gone from the
      // screen.
      FormClosed += (s, e) =>
      {
        if (DialogResult == DialogResult.OK && lista.SelectedItem != null && tb_layer.Text.Trim().Length > 0)
          Estrudi(sezioni[(string)lista.SelectedItem], tb_layer.Text.Trim());
      };
    }

    // 1 se il solido è stato creato
    private int Estrudi(double[][] profilo, string layer)
    {
      IEntityUtilsMgd eUtils = CADFactory.GetEntityUtils();
      if (eUtils.SelPolyline(diz.TrMsg("\nSelezionare il percorso: "), out IPolylineIDMgd percorso, out Point3DMgd pt) != 1)
        return 0;
      CADDatoArrayMgd v = new CADDatoArrayMgd(10);
      percorso.GetVertexes(v);
      // The vertices come back as an array in the first entry of v.
      List<Point3DMgd> p = v[0].GetArray().Cast<CADDatoArrayMgd.CADDato>().Select(d => d.GetPunto()).ToList();
      // At least two vertices are needed to get a direction.
      if (p.Count < 2)
        return 0;
      // "SWEEP" becomes "BIM_SWEEP"; a name that already starts with "BIM_" stays as it is.
      if (!layer.StartsWith("BIM_"))
        layer = "BIM_" + layer;

      string layerPercorso = "";
      percorso.GetLayer(ref layerPercorso);
      ITableUtilsMgd tUtils = CADFactory.GetTableUtils();
      CADDatoArrayMgd colore = new CADDatoArrayMgd();
      colore.Add(62);
      ILayerIDMgd idLayer = null;
      // The layer data of the path's layer, if found, fill colore, so the new layer takes it.
      if (tUtils.FindLayerByName(out idLayer, layerPercorso) == 1)
        idLayer.GetDato(colore);
      tUtils.AddLayer(out idLayer, layer, colore);

      // a ogni vertice il profilo sta sul piano verticale perpendicolare alla direzione media dei lati,
      // allargato di 1/cos(metà della deviazione) (la somma dei versori dei lati è lunga n cos)
      CADDatoArrayMgd sezioniPosate = new CADDatoArrayMgd();
      double lung = 0;
      for (int i = 0; i < p.Count; i++)
      {
        double tx = 0, ty = 0;
        int n = 0;
        // The first vertex uses only the side after it and the last only the side before it; an
        // inner vertex adds the unit vectors of both sides, and zero-length sides are skipped.
        for (int j = Math.Max(1, i); j <= Math.Min(p.Count - 1, i + 1); j++)
        {
          double dx = p[j].x - p[j - 1].x, dy = p[j].y - p[j - 1].y, l = Math.Sqrt(dx * dx + dy * dy);
          if (l > 0)
          {
            tx += dx / l;
            ty += dy / l;
            n++;
          }
        }
        double lt = Math.Sqrt(tx * tx + ty * ty);
        // With no usable side, or two opposite sides, no section is placed at this vertex and its
        // segment is left out of lung.
        if (lt == 0)
          continue;
        if (i > 0)
          lung += Math.Sqrt(Math.Pow(p[i].x - p[i - 1].x, 2) + Math.Pow(p[i].y - p[i - 1].y, 2) + Math.Pow(p[i].z - p[i - 1].z, 2));
        CADDatoArrayMgd dati = new CADDatoArrayMgd();
        // DXF-style group list: layer at 8, code 70 set to 1, and one 10 per profile point.
        dati.Add(8, layer);
        dati.Add(70, 1);
        foreach (double[] q in profilo)
          dati.Add(10, new Point3DMgd(p[i].x + q[0] * ty * n / (lt * lt), p[i].y - q[0] * tx * n / (lt * lt), p[i].z + q[1]));
        IEntityIDMgd idSez;
        eUtils.DrawEntity(out idSez, 10023, dati, null);
        // The running count as key keeps the sections in vertex order for the loft.
        sezioniPosate.Add(sezioniPosate.GetCount(), idSez);
      }
      CADDatoArrayMgd opt = new CADDatoArrayMgd();
      opt.Add(0, 1);
      opt.Add(1, 0);
      IEntityIDMgd id = null;
      int retVal = CADFactory.GetModelingUtils().CreateLoftedSolid3d(out id, sezioniPosate, null, opt, layer);
      // The placed sections are erased whether or not the loft succeeded.
      foreach (CADDatoArrayMgd.CADDato d in sezioniPosate)
        eUtils.EraseEntity(d.GetEntityID());
      if (retVal == 0 || id == null)
      {
        MessageBox.Show(null, diz.TrMsg("Impossibile creare il solido 3D!"), "CIVIL Design", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return 0;
      }
      CADDatoArrayMgd xdata = new CADDatoArrayMgd();
      xdata.Add(1001, BIM_REGAPPS_MGD.BimRegApps.CD_BIM);
      xdata.Add(1070, 0);
      // lung is the 3D length, z included, summed over the segments ending at vertices that got a
      // section.
      xdata.Add(1040, lung);
      xdata.Add(1070, 0);
      xdata.Add(1000, "");
      xdata.Add(1002, "{");
      xdata.Add(1000, "");
      xdata.Add(1002, "}");
      id.SetXData(xdata);
      return 1;
    }
  }
}
