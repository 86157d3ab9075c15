/*
 * A dockable property panel hosts one CDDictionaryControl that fills panelProperties, and loads it
 * with an adapter for a chart style, procedure, series or series point. Each Set call wraps the
 * object in its matching dictionary class, subscribes to that adapter's change event and loads it
 * into the control. Edits are then re-raised as OnPropertyChanged, or as OnStylePropertyChanged
 * with a type string for styles. The control is created in InitializeData, which both constructors
 * run before any Set call can use it.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Quatania.CDDockLibrary;
using Quatania.CDTranslatorMgd;
using Quatania.CDChartElements;
using Quatania.GenericForms;
using Quatania.GenericDatoMgd;
using System.Drawing;

namespace Quatania.CDStyle
{
    public class FormProperty : FormDockBase
    {
        #region events
        public delegate void PropertyChanged();
        public event PropertyChanged OnPropertyChanged;
        /// <summary>
        /// Translator used by TrMsg for the window title, both at construction and when a series
        /// point is shown.
        /// </summary>
        private IDizionarioMgd _diz = IDizionarioFactoryMgd.getFactory().getDizionario("CDStyleControl.dll");
        /// <summary>
        /// These lists are passed to every StyleDataDictionary and stay empty unless the list
        /// constructor replaces them with the caller's own list instances.
        /// </summary>
        private List<string> _layerNames = new List<string>();
        private List<string> _textStyleNames = new List<string>();
        private List<string> _lineTypeNames = new List<string>();
        private CDDictionaryControl _dcProperty;


        public delegate void ColorChanged(ColorEventArgs colArgs);
        public event ColorChanged OnColorChanged;

        public delegate void StylePropertyChanged(string type);
        public event StylePropertyChanged OnStylePropertyChanged;
        #endregion events

        #region constructor
        public FormProperty()
        {
            InitializeComponent();
            this.Text = _diz.TrMsg(this.Text);
            InitializeForDesigner();
            InitializeData();
        }


        private void InitializeData()
        {
            _dcProperty = new CDDictionaryControl();
            _dcProperty.ForeColor = Color.Black;
            _dcProperty.Dock = DockStyle.Fill;
            this.panelProperties.Controls.Add(_dcProperty);
        }

        public FormProperty(List<string> layerNames, List<string> textStyleNames)
        {
            InitializeComponent();
            InitializeForDesigner();
            InitializeData();
            // The references are stored, not copied, so later changes the caller makes to these
            // lists show up in style dictionaries built afterwards.
            this._layerNames = layerNames;
            this._textStyleNames = textStyleNames;
        }
        #endregion constructor

        #region public methods

        public void SetStyleProperty(IChartStyle style)
        {
            IDatiDictionary stDictionary = new StyleDataDictionary(style, _layerNames, _textStyleNames);
            (stDictionary as StyleDataDictionary).OnStylePropertyChanged += OnStylePropertyControlChanged;
            
            _dcProperty.resetta();
            _dcProperty.setDictionaryData(stDictionary, 0);
        }

        public void SetProcedureProperty(IChartProcedure proc)
        {
            IDatiDictionary procDictionary = new ProceduresDataDictionary(proc);
            (procDictionary as ProceduresDataDictionary).OnProceduresPropertyChanged += OnPropertyControlChanged;

            _dcProperty.resetta();
            _dcProperty.setDictionaryData(procDictionary, 0);
        }
        
        public void SetSerieProperty(List<string> lineTypeNames, IChartSerie serie)
        {
            IDatiDictionary datadict = new SerieDataDictionary(lineTypeNames, serie);
            (datadict as SerieDataDictionary).OnSeriePropertyChanged += OnPropertyControlChanged;

            _dcProperty.resetta();
            _dcProperty.setDictionaryData(datadict,0);
             // Removing the handler before adding it keeps exactly one subscription however often
             // a series is loaded; otherwise each call would add another and raise OnColorChanged
             // once per call for a single click.
             _dcProperty.CDButtonClick -= new DatiDictionaryEventHandler(_dcProperty_CDButtonClick);
            _dcProperty.CDButtonClick += new DatiDictionaryEventHandler(_dcProperty_CDButtonClick);

        }
        private void _dcProperty_CDButtonClick(object sender, DatiDictionaryEventArgs e)
        {
            // Only entries whose tipo is 4 are handled, and only when someone listens. The entry's
            // string goes out as RGBColor, the handler may replace it, and the result is written
            // back into the entry.
            if (e.Dato.tipo == 4 && OnColorChanged != null)
            {
                ColorEventArgs ev = new ColorEventArgs();
                ev.RGBColor = e.Dato.stringa;
                OnColorChanged(ev);
                e.Dato.stringa = ev.RGBColor;
                (_dcProperty.getCurrentDictionaryData() as IDatiComplex).setDato(e.Dato);
            }
        }
        /// <summary>
        /// Imposta il seriePoint da vedere nella proprietà
        /// </summary>
        /// <param name="point"></param>
        public void SetSeriePointProperty(IChartSeriePoint point)
        {
            // This is the only setter that changes the title. Unlike the others, it loads the new
            // dictionary without calling resetta first.
            this.Text = _diz.TrMsg("Proprietà punto");
            IDatiDictionary datadict = new SeriePointDataDictionary(point);
            (datadict as SeriePointDataDictionary).OnSeriePointPropertyChanged += OnPropertyControlChanged;
            
            _dcProperty.setDictionaryData(datadict, 0);
        }
        #endregion public methods

        #region events

        /// <summary>
        /// Shared by the procedure, series and series point adapters; it forwards their
        /// notifications without arguments, and the null check skips the call when nobody has
        /// subscribed.
        /// </summary>
        private void OnPropertyControlChanged()
        {
            if (this.OnPropertyChanged != null)
                OnPropertyChanged();
        }
        /// <summary>
        /// Passes the style adapter's type string through unchanged to OnStylePropertyChanged
        /// subscribers.
        /// </summary>
        private void OnStylePropertyControlChanged(string type)
        {
            if (this.OnStylePropertyChanged != null)
                OnStylePropertyChanged(type);
        }
        

        #endregion events

        #region InitializeForDesigned on bugs for undefined values
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelProperties;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not during
			// finalization; the base class always runs last.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormProperty));
            this.panelProperties = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panelProperties
            // 
            this.panelProperties.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.panelProperties, "panelProperties");
            this.panelProperties.Name = "panelProperties";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.panelProperties);
            this.DockAreas = ((Quatania.CDDockLibrary.DockAreas)((((((Quatania.CDDockLibrary.DockAreas.DockLeft | Quatania.CDDockLibrary.DockAreas.DockRight) 
            | Quatania.CDDockLibrary.DockAreas.DockTop) 
            | Quatania.CDDockLibrary.DockAreas.DockBottom) 
            | Quatania.CDDockLibrary.DockAreas.Document))));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormProperty";
            this.ShowHint = ((Quatania.CDDockLibrary.DockState)(((Quatania.CDDockLibrary.DockState.DockLeft | Quatania.CDDockLibrary.DockState.DockBottom)
                        | Quatania.CDDockLibrary.DockState.Float)));
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

        }
        #endregion

        #endregion InitializeForDesigned

    }
}
