/*
 * Lets the user pick a roundabout entity in the CAD, builds a 3D roundabout from it on a worker
 * thread while a modal wait form is shown, and then opens a modeless form bound to the result. A
 * single static instance holds the translation dictionary, the form and the CAD main window
 * handle. The constructor captures that handle from the current process. Start creates the
 * instance on its first call and opens the form unless one is already visible. Aggiorna does
 * nothing until Start has run, and rebuilds the roundabout only while the form is visible.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using Quatania.CDTranslatorMgd;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.GenericDatoMgd;
using Quatania.ProjectManager;
using Quatania.Rotatorie3D;
using Quatania.GenericForms;
using System.Runtime.InteropServices;
using System.Threading;

namespace Quatania.Rotatorie3DApp
{
	public class Rotatorie3DMain
	{
		private IDizionarioMgd _diz;

		private static Rotatorie3DMain _rotMain = null;
		private Rot3DForm _rotForm = null;
		/// <summary>
		/// Static but assigned by each constructor call; until the first one runs,
		/// GetCadWin32Window wraps IntPtr.Zero.
		/// </summary>
		private static IntPtr _cadHwnd;

		private WaitForm _waitForm;

		#region Metodi pubblici

		public static IWin32Window GetCadWin32Window()
		{
			return new WindowWrapper(Rotatorie3DMain._cadHwnd);
		}

		public static void Start()
		{
			// Lazily creates the single instance that later calls to Start and Aggiorna share.
			if(_rotMain == null)
			{
				_rotMain = new Rotatorie3DMain();
			}

			_rotMain.start();
		}

		public static void Aggiorna(IEntityIDMgd id)
		{
			if(_rotMain == null)
			{
				return;
			}
			
			_rotMain.aggiorna(id);
		}

		#endregion

		#region Metodi privati

		private void start()
		{
			Application.EnableVisualStyles();
			// Returns silently, with no message, when the project is not initialized.
			if(!CDProjectManager.IsCDInizializzato())
			{
				return;
			}
			
			int rit;
			rit = showForm();
			
			// Zero comes back only when a form is already visible; a cancelled selection returns 1
			// and shows nothing.
			if(rit == 0)
			{
				MessageBox.Show(_rotForm,_diz.TrMsg("Comando già attivo"), "Civil Design",MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		//Sfrutta il fatto che il form apribile di un'applicazione sia unico
		//se il form esiste già e se è visibile non fa nulla e restituisce 0 altrimenti esegue l'azione
		private int showForm()
		{
			// A hidden form is replaced by a new one, so only a visible form blocks a second
			// command.
			if (_rotForm == null || !_rotForm.Visible )
			{
				_rotForm = new Rot3DForm();
				_rotForm.GotFocus += new EventHandler(rotForm_GotFocus);
				_rotForm.Activated += new EventHandler(rotForm_Activated);

				//La show mi consente di interagire con il form e non con il CAD
				if(SelEntity()!=-1)
				{
					// Mono makes an owner only of its own windows (the CAD window handle is none of them)
					_rotForm.Show(Control.FromHandle(_cadHwnd) == null ? null : new WindowWrapper(_cadHwnd));
				}
				return 1;
			}
			else
			{
				return 0;
			}
		}

		private void aggiorna(IEntityIDMgd id)
		{
			if(_rotForm != null && _rotForm.Visible)
			{
				// A fresh roundabout is built on each update. Example: disegna returns 0, so
				// disegna3D is skipped, rit stays 0 and the form still takes rotNew. Only a final
				// -1 keeps the previous roundabout.
				IRotatoria3D rotNew = Rotatorie3DFactory.allocaRotatoria();
				IGeneralUtilsMgd generalUtils = CADFactory.GetGeneralUtils();
				// Drawing runs with the document locked; the display is refreshed only after
				// unlocking.
				generalUtils.LockCurDoc(true);
				int rit = rotNew.disegna(id);
				if(rit > 0)
				{
					rit = rotNew.disegna3D(null);
				}
				generalUtils.LockCurDoc(false);
				generalUtils.UpdateDisplay();

				if(rit != -1)
				{
					_rotForm.Rotatoria = rotNew;
				}

				_rotForm.AggiornaForm();
			}
		}

		private int SelEntity()
		{
			IEntityUtilsMgd entityUtils = CADFactory.GetEntityUtils();
			IEntityIDMgd id = null;
			Point3DMgd pt = null;
			IRotatoria3D rotTmp = Rotatorie3DFactory.allocaRotatoria();
			int rit = -1;
			// Prompts again after an invalid entity; a -1 from the selection prompt itself means
			// cancel and leaves the loop with -1.
			while(rit == -1)
			{
				rit = entityUtils.SelEntity(_diz.TrMsg("\nSelezionare la rotatoria:"), out id, out pt);
				if(rit == -1)
				{
					break;
				}
				DisegnaThreadArg args = new DisegnaThreadArg();
				args.Id = id;
				args.Rot = rotTmp;
				_waitForm = new WaitForm();
				_waitForm.Msg = _diz.TrMsg("Creazione della rotatoria 3D. Attendere...");
				// The handle is created on this thread so the worker can post Close to the form.
				IntPtr waitHwnd = _waitForm.Handle;
				Thread t = new Thread(delegate() { this.disegnaThread(args); } );
				t.Start();
				// Spins until the worker is running before the modal wait form opens.
				while(!t.IsAlive)
				{;}
				// Blocks until the worker posts Close; Join then makes args.Rit safe to read.
				_waitForm.ShowDialog();
				t.Join();
				rit = args.Rit;
				if(rit == -1)
				{
					MessageBox.Show(_diz.TrMsg("Entità selezionata non valida: selezionare il blocco o l'anello della rotatoria"), "Civil Design");
				}
			}

			// The same rotTmp is reused across attempts and reaches the form only when drawing
			// succeeded.
			if(rit != -1)
			{
				_rotForm.Rotatoria = rotTmp;
			}
			return rit;
		}

		private void disegnaThread(DisegnaThreadArg args)
		{	
			// Runs on the worker thread; the result travels back through args.
			int rit = args.Rot.disegna(args.Id);
			args.Rit = rit;

			//NB Non posso aggiornare il form perchè eseguirebbe un'azione dal thread "sbagliato" 
			disegnaThread_RunWorkerCompleted();
		}


		private void disegnaThread_RunWorkerCompleted()
		{
			// BeginInvoke runs Close on the thread that created the wait form's handle.
			_waitForm.BeginInvoke(new MethodInvoker(_waitForm.Close));
		}
		
		void rotForm_Activated(object sender, EventArgs e)
		{
		}

		void rotForm_GotFocus(object sender, EventArgs e)
		{
		}
		
		#endregion
		
		public Rotatorie3DMain()
		{
			// Dictionary used by every TrMsg call to translate prompts and messages.
			_diz = IDizionarioFactoryMgd.getFactory().getDizionario("Rotatorie3D.dll");
			//Devo inizializzare l'handle del CAD per potere rinfocalizzare su di lui
			_cadHwnd = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
		
		}
		
		#region Windows Function
		[DllImport("user32.dll")]
		static extern IntPtr SetActiveWindow(IntPtr hwnd);

		[DllImport("user32.dll")]
		public static extern bool EnableWindow(IntPtr HWnd, bool Enabled);

		[DllImport("user32.dll")]
		static extern IntPtr SetFocus(IntPtr hwnd);

		#endregion

		#region Metodi pubblici statici



		/// <summary>
		/// Uses the current main window handle, not the cached _cadHwnd.
		/// </summary>
		public static void SetActiveMainWindow()
		{
			Rotatorie3DMain.SetActiveWindow(Process.GetCurrentProcess().MainWindowHandle);
		}

		public static void EnableMainWindow(bool enable)
		{
			Rotatorie3DMain.EnableWindow(Process.GetCurrentProcess().MainWindowHandle,enable);
		}

		public static void SetFocusMainWindow()
		{
			Rotatorie3DMain.SetFocus(Process.GetCurrentProcess().MainWindowHandle);
		}

		#endregion



		#region Nested classes
		/// <summary>
		/// Lets a raw CAD handle serve as an owner window for Show.
		/// </summary>
		public class WindowWrapper : System.Windows.Forms.IWin32Window 
		{ 
			private IntPtr _hwnd; 
			public WindowWrapper(IntPtr handle) 
			{ 
				_hwnd = handle; 
			} 
			public IntPtr Handle 
			{ 
				get { return _hwnd; } 
			} 
		}

		/// <summary>
		/// Carries the entity and roundabout into the worker and the drawing result back out.
		/// </summary>
		public class DisegnaThreadArg
		{
			private IRotatoria3D _rot;
			public IRotatoria3D Rot 
			{
				get{ return _rot; }
				set{ _rot = value; }
			}

			private IEntityIDMgd _id;
			public IEntityIDMgd Id 
			{
				get{ return _id; }
				set{ _id = value; }
			}

			private int _rit;
			public int Rit 
			{
				get{ return _rit; }
				set{ _rit = value; }
			}
		}


		#endregion

	}
}
