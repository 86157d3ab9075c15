/*
 * Runs five CAD commands that build sets of sections and draw them, either through a tracciato the
 * user selects or through a cartiglioProfilo built on the active profile entity. Each class has a
 * static Start that turns the activation type into a constructor call placed between
 * utility.impostaVarStd and utility.ripristinaVar. The constructor does the whole job: it obtains
 * the source object, allocates an ISezioniMgd initialized with a section class, hands it to a
 * dialog form, and on OK asks the tracciato or cartiglioProfilo to draw it. The two single-section
 * commands first let the user pick an existing section entity, recognized by a marker in its
 * xdata, or press ESC to place a new section at a picked point. The objects obtained are released
 * with liberaPtr at the end of a run and on several of the early exits.
 */
using System;
using Quatania.CDProjectManagerMgd;
using Quatania.CDEngineeringMix.Tracciato;
using System.Windows.Forms;
using Quatania.CDFoundationMix;
using System.Runtime.InteropServices;
using Quatania.CADInterfaceMgd;
using Quatania.CADFactoryMgd;

namespace Quatania.CDPlSez
{
    /// <summary>
    /// Does all its work in the constructor: it chooses a tracciato, lets the dialog fill a
    /// CD_CLS_SEZ_PLAN sections set, and on OK draws that set through the tracciato.
    /// </summary>
    public class CDPlSezCommand
    {
        [DllImport("user32.dll")]
        static private extern bool SetProcessDPIAware();
        
        /// <summary>
        /// Holds the tracciato the user chose; if the choice is cancelled it stays null and the
        /// constructor leaves before anything else is allocated.
        /// </summary>
        ITracciato tracciato = null;

        /// <summary>
        /// CAD_ACTIONFULL builds the command with isFull false and CAD_ACTIONSHORT builds it with
        /// isFull true. Any other value runs no command, but both utility calls still happen.
        /// </summary>
        public static void Start(int activationType)
        {
            // ripristinaVar runs once the constructor returns, including after its early returns,
            // so this pair brackets the whole command.
            utility.impostaVarStd();
            if (activationType == (int)CADActivationInfo.ActivationTypes.CAD_ACTIONFULL)
            {
                CDPlSezCommand command = new CDPlSezCommand(false);
            }
            else if (activationType == (int)CADActivationInfo.ActivationTypes.CAD_ACTIONSHORT)
            {
                CDPlSezCommand command = new CDPlSezCommand(true);
            }
            utility.ripristinaVar();
        }
        
        CDPlSezForm cdForm = null;

        /// <summary>
        /// The field initializer runs before the constructor body, so translated messages are
        /// available on every branch, even right after the initialization check.
        /// </summary>
        Quatania.CDTranslatorMgd.IDizionarioMgd _diz = (Quatania.CDTranslatorMgd.IDizionarioMgd)Quatania.CDTranslatorMgd.IDizionarioFactoryMgd.getFactory().getDizionario("cdplsez.dll");

        public CDPlSezCommand(bool isFull)
        {
            // Without an initialized environment the command leaves before it selects or allocates
            // anything, so there is nothing to release.
            if (!Quatania.ProjectManager.CDProjectManager.IsCDInizializzato()) return;

            String cdDir = Quatania.ProjectManager.CDProjectManager.Utils().GetCDPath();
            
            ITracciatoFactoryMgd tracciatoFactory = ITracciatoFactoryMgd.getFactory(0);

            // With isFull false the flag becomes 0x0001 + 0x0002 = 0x0003 and the prompt is empty.
            // With isFull true it stays 0x0001 and the translated prompt is shown. Because Start
            // maps CAD_ACTIONFULL to isFull false, a full activation takes the 0x0003 path.
            int flag = 0x0001;

            if (!isFull)
            {
                flag += 0x0002;

                tracciato = (ITracciato)tracciatoFactory.selezionaTracciato("", flag, 1);
            }
            else
            {
                tracciato = tracciatoFactory.selezionaTracciato(_diz.TrMsg("Seleziona tracciato: "), flag, 1);
            }

            // A null result means no tracciato was chosen; neither the form nor the sections
            // object exists yet.
            if (tracciato == null) return;

            cdForm = new CDPlSezForm(tracciato, _diz, cdDir, isFull);

            // The sections layer comes from the default settings under LAYER / SEZIONI for the CD
            // path, and the form receives it together with the sections set.
            string layerSezioni = CDUtilsMgd.getDefaultSettings("LAYER", "SEZIONI", cdDir);
            // A new sections object is allocated by interface type and initialized with
            // CD_CLS_SEZ_PLAN. aggiungiSezioni hands it to the form before ShowDialog, and the
            // same object is passed to DisegnaSezioniPlanimetriche afterwards.
            Quatania.CDEngineeringMix.Sezione.ISezioniMgd sezioni = (Quatania.CDEngineeringMix.Sezione.ISezioniMgd)CDEngineeringMix.CDEngineeringFactory.allocaICDObject((Int32)CDFoundationMix.ICDObjectMgd.CdInterfaceTypes.CD_IINTF_SEZIONI);
            sezioni.Inizializza((Int32)CDFoundationMix.coreClass.CD_CLS_SEZ_PLAN);

            cdForm.aggiungiSezioni(sezioni, layerSezioni);

            if (cdForm.ShowDialog() == DialogResult.OK)
            {
                // A zero return from the drawing call counts as failure and is only reported; the
                // release steps below run either way.
                if (tracciato.DisegnaSezioniPlanimetriche(sezioni, 0) == 0)
                {
                    MessageBox.Show(_diz.TrMsg("Problemi riscontrati nel disegno delle sezioni"));
                }
            }

            // Reached whether the dialog was confirmed or cancelled, so both objects from this run
            // are released here.
            tracciato.liberaPtr();
            sezioni.liberaPtr();
        }
    }

    /// <summary>
    /// Single-section plan command: it edits one existing section polyline, turns a plain polyline
    /// into a section, or creates a new section at a picked point, then draws just that one section
    /// through the tracciato.
    /// </summary>
    public class CDPlSez1Command
    {
        [DllImport("user32.dll")]
        static private extern bool SetProcessDPIAware();
        
        ITracciato tracciato = null;
        CDPlSez1Form cdForm = null;
        bool _isFull;
        bool nuovaDaLinea;
        
        /// <summary>
        /// If another caller sets this before Start, the interactive pick is skipped and the entity
        /// is handled as an existing section, selection result 1. The constructor clears it on the
        /// exits that follow loading, so a preset applies to a single run.
        /// </summary>
        public static Quatania.CADInterfaceMgd.IEntityIDMgd LastSelectedId { get; set; }
        
        public static void Start( int activationType)
        {
            utility.impostaVarStd();
            if (activationType == (int)CADActivationInfo.ActivationTypes.CAD_ACTIONFULL)
            {
                CDPlSez1Command command = new CDPlSez1Command(false);
            }
            else if (activationType == (int)CADActivationInfo.ActivationTypes.CAD_ACTIONSHORT)
            {
                CDPlSez1Command command = new CDPlSez1Command(true);
            }
            utility.ripristinaVar();
        }

        Quatania.CDTranslatorMgd.IDizionarioMgd _diz;

        public CDPlSez1Command(bool isFull)
        {
            // _diz is assigned before the initialization check, so it is set even when the command
            // leaves at once.
            _diz = (Quatania.CDTranslatorMgd.IDizionarioMgd)Quatania.CDTranslatorMgd.IDizionarioFactoryMgd.getFactory().getDizionario("cdplsez.dll");

            _isFull = isFull;

            if (!Quatania.ProjectManager.CDProjectManager.IsCDInizializzato()) return;
            int ret = 0;
            String cdDir = Quatania.ProjectManager.CDProjectManager.Utils().GetCDPath();
            String layerSezioni = CDUtilsMgd.getDefaultSettings("LAYER", "SEZIONI", cdDir);

            //
            // Alloca e inizializza il nuovo oggetto per gestire le sezioni plano-altimetriche
            //
            Quatania.CDEngineeringMix.Sezione.ISezioniMgd sezioni = (Quatania.CDEngineeringMix.Sezione.ISezioniMgd)CDEngineeringMix.CDEngineeringFactory.allocaICDObject((Int32)CDFoundationMix.ICDObjectMgd.CdInterfaceTypes.CD_IINTF_SEZIONI);            
            // CD_CLS_SEZ_PLAN1 is the class used for the single section. dn is filled from this
            // initialized object and then passed to every CDPlSez1Form built below.
            sezioni.Inizializza((Int32)CDFoundationMix.coreClass.CD_CLS_SEZ_PLAN1);

            //
            // Serve a recuperare il riferimento del piano allacciamento e dei monomi riassuntivi
            //
            Quatania.CDEngineeringMix.Sezione.DatiNomiSez dn = new Quatania.CDEngineeringMix.Sezione.DatiNomiSez(); 
            sezioni.GetDatiNomeSezione(dn, 1);

            Quatania.CADInterfaceMgd.IEntityIDMgd sezioneId = null;
            // Selection results used below: 1 for an existing section, 2 for a new section at a
            // point when the pick is not 1, 3 for a plain polyline to convert, and 0 when
            // conversion is refused.
            int selSez = 0;

            //
            // Devo capire se sono entrato da DCS dove posso avere gia una sezione selezionata
            //
            if (LastSelectedId == null)
            {
                selSez = SelezionaSezione(layerSezioni, out sezioneId);
            }
            else
            {
                sezioneId = LastSelectedId;
                selSez = 1;
            }
            // Results 1 and 3 both start from a picked entity. They differ only in the mode passed
            // to CercaAsseECaricaSezione (0 or 1) and the boolean passed to aggiungiSezione (false
            // or true).
            if (selSez == 1 || selSez ==3)
            {
                //
                // Carica la sezione e, se possibile, anche il tracciato associato
                //
                if (selSez == 1)
                {
                    tracciato = (ITracciato)sezioni.CercaAsseECaricaSezione(sezioneId, 0);
                }
                else
                {
                    tracciato = (ITracciato)sezioni.CercaAsseECaricaSezione(sezioneId, 1);
                }

                // A null tracciato means none could be found or loaded for the entity. Only
                // sezioni has been allocated at this point, so it alone is released, and the
                // preset id is cleared.
                if (tracciato == null)
                {
                    MessageBox.Show(_diz.TrMsg("Entità non valida!"));
                    sezioni.liberaPtr();
                    LastSelectedId = null;
                    return;
                }
                
                cdForm = new CDPlSez1Form(tracciato, _diz, cdDir, isFull, dn);
                if (selSez == 1)
                {
                    // -0.999999999E09 takes the place of the pk that the point-based branch
                    // computes from the picked point.
                    ret = cdForm.aggiungiSezione(sezioni, layerSezioni, false, -0.999999999E09);
                }
                else
                {
                    ret = cdForm.aggiungiSezione(sezioni, layerSezioni, true, -0.999999999E09);
                }
                // A zero from aggiungiSezione ends the command without showing the dialog.
                if (ret == 0)
                {
                    sezioni.liberaPtr();
                    LastSelectedId = null;
                    return;
                }
            }
            else if(selSez==2)
            {
                //
                // Seleziona il tracciato
                //
                int flag = 0x0001;
                // Uses the same flag and prompt choice as CDPlSezCommand: isFull false gives flag
                // 0x0003 and an empty prompt.
                ITracciatoFactoryMgd tracFactory = ITracciatoFactoryMgd.getFactory(0);

                if (!isFull)
                {
                    flag += 0x0002;

                    tracciato = (ITracciato)tracFactory.selezionaTracciato("", flag, 1);
                }
                else
                {
                    tracciato = tracFactory.selezionaTracciato(_diz.TrMsg("Seleziona tracciato: "), flag, 1);
                }

                if (tracciato == null) return;

                //
                // Chiedo all'utente per il punto della sezione
                //
                double pk = -0.999999999E09;

                bool valPunto = false;
                Quatania.GenericDatoMgd.Point3DMgd punto = null;
                // The body either accepts the first point, or, when GetPoint returns zero or less,
                // releases both objects and leaves. The loop therefore runs once.
                while (valPunto == false)
                {
                    if (CADFactoryMgd.CADFactory.GetGeneralUtils().GetPoint(null, _diz.TrMsg("Punto di inserimento sezione singola: "), out punto) > 0)
                    {
                        tracciato.getDatiSuPunto(punto, ref pk);
                        valPunto = true;
                    }
                    else
                    {
                        tracciato.liberaPtr();
                        sezioni.liberaPtr();
                        return;
                    }
                }
                // SingolaSezione is called on the sections object after pk is known and before the
                // form adds the section at that pk.
                sezioni.SingolaSezione();

                cdForm = new CDPlSez1Form(tracciato, _diz, cdDir, isFull, dn);

                ret = cdForm.aggiungiSezione(sezioni, layerSezioni, true, pk);
                
                if (ret == 0)
                {
                    sezioni.liberaPtr();
                    return;
                }
            }
            else
            {
                sezioni.liberaPtr();
                return;
            }

            // Drawing happens only when the dialog is confirmed; cancelling falls through to the
            // release steps.
            if (cdForm != null && cdForm.ShowDialog() == DialogResult.OK)
            {
                Quatania.CDFoundationMix.Group.IGroup sezioniGroup = null;
                sezioniGroup = sezioni.getSezioniGroup();

                Quatania.CDEngineeringMix.Sezione.ISezioneMgd sezione = null;
                // Only the first group member is taken, since the loop breaks after one item. An
                // empty group leaves sezione null, so nothing is drawn.
                foreach (Quatania.CDFoundationMix.Group.IGroupMember member in sezioniGroup)
                {
                    sezione = (Quatania.CDEngineeringMix.Sezione.ISezioneMgd)member.getContenuto();
                    break;
                }
                if (sezione != null)
                {
                    //
                    // Disegna la sezioni planoaltimetriche
                    //
                    tracciato.DisegnaSezionePlanimetrica(sezione);
                }
            }

            // Both objects are released and the preset id is cleared whether or not the dialog was
            // confirmed.
            tracciato.liberaPtr();
            sezioni.liberaPtr();
            LastSelectedId = null;
        }

        /// <summary>
        /// Seleziono una sezione
        /// </summary>        
        int SelezionaSezione(string layerSezioni, out Quatania.CADInterfaceMgd.IEntityIDMgd sezioneId)
        {
            // Prompts until an exit case is reached. It returns 1 for a polyline whose xdata has
            // the section marker, 3 when a polyline without xdata is to be converted, 0 when
            // conversion is refused, and 2 when the pick result is not 1. A wrong entity or
            // section type shows a message and prompts again, because validApp is never set to
            // true.
            Quatania.GenericDatoMgd.Point3DMgd pt = null;
            // Flag di controllo sulla validità della sezione                    
            bool validApp = false;
            // Flag di controllo sulla validità dei dati
            bool validDati = false;

            Quatania.CADInterfaceMgd.IEntityUtilsMgd entityUtils = Quatania.CADFactoryMgd.CADFactory.GetEntityUtils();     

            // Selezione della sezione
            do
            {                
                // Flag di controllo sulla conferma della sezione per apportare modifiche
                int flagFind;

                // SelEntity fills sezioneId and the pick point; only a result of 1 is treated as a
                // selected entity.
                flagFind = entityUtils.SelEntity(_diz.TrMsg("\nSelezionare una sezione da modificare(ESC per inserire una nuova sezione)..."), out sezioneId, out pt);

                if (flagFind == 1)
                {
                    // Only polylines are considered; any other graphical type shows an error and
                    // the loop prompts again.
                    if (sezioneId.GetGraphicalType() == (Int32)Quatania.GenericDatoMgd.CdGraphTypesMgd.CD_POLYLINE)
                    {
                        Quatania.CADInterfaceMgd.CADDatoArrayMgd xDataCad = new Quatania.CADInterfaceMgd.CADDatoArrayMgd();
                        // A polyline whose xdata cannot be read, or whose list is empty, goes to
                        // the else branch and is offered for conversion.
                        if (sezioneId.GetXData(xDataCad) == 1 && xDataCad.GetCount() != 0)
                        {
                            // The scan looks for the marker string at position i followed by the
                            // CD_CLS_SEZ class number at position i + 1.
                            for (int i = 0; i < xDataCad.GetCount(); i++)
                            {
                                // Ciclo dell'xdata alla ricerca di una sezione
                                if (xDataCad[i].GetStringa() == "CD-CIVIL_DESIGN-CD-PD" &&
                                    xDataCad[i + 1].GetIntero() == (int)CDFoundationMix.coreClass.CD_CLS_SEZ)
                                {
                                    // A new array holding code 8 requests that datum from the
                                    // entity. The first returned value is read as a string and
                                    // compared with the configured sections layer.
                                    Quatania.CADInterfaceMgd.CADDatoArrayMgd dArray = new Quatania.CADInterfaceMgd.CADDatoArrayMgd();
                                    dArray.Add(8);
                                    sezioneId.GetDato(dArray);
                                    String layerAttivoAttrezzi = dArray[0].GetStringa();
                                    validDati = true;

                                    // A layer mismatch only warns that the section will be moved
                                    // to layerSezioni; the selection is still accepted with 1.
                                    if (layerAttivoAttrezzi != layerSezioni)
                                    {
                                        MessageBox.Show(_diz.TrMsg("Attenzione! La sezione verrà portate sul layer ") + layerSezioni);
                                    }
                                    return 1;
                                }
                            }

                            // No marker pair was found, so the polyline has xdata but is not a
                            // section of the expected class, and the user picks again.
                            if (!validDati)
                            {
                                MessageBox.Show(_diz.TrMsg("Tipo di sezione non valido!"));
                                validApp = false;
                            }
                        }
                        else
                        {
                            // Yes returns 3, which makes the constructor load with mode 1 and add
                            // the section with true. No returns 0, and the command ends.
                            if (MessageBox.Show(_diz.TrMsg("La linea non e' una sezione! La trasformo in sezione?"), _diz.TrMsg("Attenzione!"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {                                
                                nuovaDaLinea = true;
                                return 3;
                            }
                            return 0;
                        }
                    }
                    else
                    {
                        MessageBox.Show(_diz.TrMsg("Entità non valida!"));
                        validDati = false;
                        validApp = false;
                    }
                }
                else
                {
                    // Any pick result other than 1, such as ESC, returns 2, and the constructor
                    // switches to placing a new section at a point.
                    return 2;
                }
            } while (!validApp);
            return 1;
        }
    }

    /// <summary>
    /// Comando per il prospetto longitudinale delle sezioni da piano
    /// </summary>
    public class CDNsezCommand
    {
        [DllImport("user32.dll")]
        static private extern bool SetProcessDPIAware();
        
        ITracciato tracciato = null;

        public static void Start(int activationType)
        {
            utility.impostaVarStd();
            if (activationType == (int)CADActivationInfo.ActivationTypes.CAD_ACTIONFULL)
            {
                CDNsezCommand command = new CDNsezCommand(false);
            }
            else if (activationType == (int)CADActivationInfo.ActivationTypes.CAD_ACTIONSHORT)
            {
                CDNsezCommand command = new CDNsezCommand(true);
            }
            utility.ripristinaVar();
        }
        
        CDNsezForm cdForm = null;

        Quatania.CDTranslatorMgd.IDizionarioMgd _diz = (Quatania.CDTranslatorMgd.IDizionarioMgd)Quatania.CDTranslatorMgd.IDizionarioFactoryMgd.getFactory().getDizionario("cdplsez.dll");

        /// <summary>
        /// Follows the same steps as CDPlSezCommand, with three differences: the sections use
        /// CD_CLS_SEZ_NLONG, the form also receives dn, and drawing passes 1 instead of 0 and
        /// ignores the return value.
        /// </summary>
        public CDNsezCommand(bool isFull)
        {
            if (!Quatania.ProjectManager.CDProjectManager.IsCDInizializzato()) return;

            String cdDir = Quatania.ProjectManager.CDProjectManager.Utils().GetCDPath();
            
            ITracciatoFactoryMgd tracciatoFactory = ITracciatoFactoryMgd.getFactory(0);

            int flag = 0x0001;

            if (!isFull)
            {
                flag += 0x0002;

                tracciato = (ITracciato)tracciatoFactory.selezionaTracciato("", flag, 1);
            }
            else
            {
                tracciato = tracciatoFactory.selezionaTracciato(_diz.TrMsg("Seleziona tracciato: "), flag, 1);
            }

            // A cancelled selection leaves before the layer lookup and allocation, so nothing
            // needs releasing.
            if (tracciato == null) return;

            String layerSezioni = CDUtilsMgd.getDefaultSettings("LAYER", "SEZIONI", cdDir);            

            Quatania.CDEngineeringMix.Sezione.ISezioniMgd sezioni = (Quatania.CDEngineeringMix.Sezione.ISezioniMgd)CDEngineeringMix.CDEngineeringFactory.allocaICDObject((Int32)CDFoundationMix.ICDObjectMgd.CdInterfaceTypes.CD_IINTF_SEZIONI);
            sezioni.Inizializza((Int32)CDFoundationMix.coreClass.CD_CLS_SEZ_NLONG);

            //
            // Serve a recuperare il riferimento del piano allacciamento e dei monomi riassuntivi
            //
            Quatania.CDEngineeringMix.Sezione.DatiNomiSez dn = new Quatania.CDEngineeringMix.Sezione.DatiNomiSez();
            sezioni.GetDatiNomeSezione(dn, 1);

            // dn is filled from the initialized sections object, so it has to exist before this
            // constructor call, which takes it.
            cdForm = new CDNsezForm(tracciato, _diz, cdDir, isFull, dn);

            cdForm.aggiungiSezioni(sezioni, layerSezioni);

            if (cdForm.ShowDialog() == DialogResult.OK)
            {
                // Unlike the plan command, a failed draw is not reported here.
                tracciato.DisegnaSezioniPlanimetriche(sezioni, 1);
            }

            // Runs after the dialog whatever its result, releasing both objects from this run.
            tracciato.liberaPtr();
            sezioni.liberaPtr();
        }
    }

    /// <summary>
    /// Comando per le sezioni da profilo
    /// </summary>
    public class CDPrSezCommand
    {
        /// <summary>
        /// Wraps the active profile entity. It is allocated only after the environment and
        /// active-object checks pass, and it is released at the end of the run.
        /// </summary>
        Quatania.CDEngineeringMix.GestOggetto.IGestioneOggettoMgd cartiglioProfilo = null;

        /// <summary>
        /// Passes activationType through unchanged, and the form receives the int itself rather
        /// than a bool.
        /// </summary>
        public static void Start(int activationType)
        {
            utility.impostaVarStd();
            CDPrSezCommand command = new CDPrSezCommand(activationType);
            utility.ripristinaVar();
        }

        CDPrSezForm cdForm = null;

        Quatania.CDTranslatorMgd.IDizionarioMgd _diz = (Quatania.CDTranslatorMgd.IDizionarioMgd)Quatania.CDTranslatorMgd.IDizionarioFactoryMgd.getFactory().getDizionario("cdplsez.dll");

        public CDPrSezCommand(int activationType)
        {
            if (!Quatania.ProjectManager.CDProjectManager.IsCDInizializzato()) return;

            // Stops with a message when utility.verificaAmbienteProfilo rejects the active object;
            // nothing has been allocated yet.
            if (!utility.verificaAmbienteProfilo())
            {
                MessageBox.Show(_diz.TrMsg("Funzione non abilitata per l'oggetto attivo"));
                return;
            }

            String cdDir = Quatania.ProjectManager.CDProjectManager.Utils().GetCDPath();           
            
            String layerSezioni = CDUtilsMgd.getDefaultSettings("LAYER", "SEZIONI", cdDir);

            // The project manager's active object is the entity that cartiglioProfilo is built on;
            // if it is null, the command stops before any allocation.
            Quatania.CADInterfaceMgd.IEntityIDMgd entityId = Quatania.ProjectManager.CDProjectManager.Utils().GetOggettoAttivo();
            if (entityId == null)
            {
                MessageBox.Show(_diz.TrMsg("Impossibile leggere i dati del cariglio corrente"));
                return;
            }
            // Allocazione dell'oggetto grafico per la gestione degli oggetti finiti
            cartiglioProfilo = (Quatania.CDEngineeringMix.GestOggetto.IGestioneOggettoMgd)CDEngineeringMix.CDEngineeringFactory.allocaICDObject(entityId, (CDFoundationMix.ICDObjectMgd.CdInterfaceTypes)CDFoundationMix.ICDObjectMgd.CdInterfaceTypes.CD_ICARTIGLIOPROFILO);


            cdForm = new CDPrSezForm(cartiglioProfilo, _diz, cdDir, activationType);


            Quatania.CDEngineeringMix.Sezione.ISezioniMgd sezioni = (Quatania.CDEngineeringMix.Sezione.ISezioniMgd)CDEngineeringMix.CDEngineeringFactory.allocaICDObject((Int32)CDFoundationMix.ICDObjectMgd.CdInterfaceTypes.CD_IINTF_SEZIONI);
            // The CD_CLS_SEZ_PROF set is filled through the form, and DisegnaSezioniProfilo draws
            // it when the dialog is confirmed.
            sezioni.Inizializza((Int32)CDFoundationMix.coreClass.CD_CLS_SEZ_PROF);

            cdForm.aggiungiSezioni(sezioni, layerSezioni);

            // Set before ShowDialog to the main window handle of the process this code runs in.
            cdForm.CADWindowHandle = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;

            if (cdForm.ShowDialog() == DialogResult.OK)
            {                
                cartiglioProfilo.DisegnaSezioniProfilo(sezioni);
            }

            // Both objects are released whether or not the dialog was confirmed.
            cartiglioProfilo.liberaPtr();
            sezioni.liberaPtr();
        }
    }

    /// <summary>
    /// Comanda da profilo che ti fa scegliere la singola sezione sul profilo attrezzi
    /// </summary>
    public class CDPrSez1Command
    {
        [DllImport("user32.dll")]
        static private extern bool SetProcessDPIAware();
        
        Quatania.CDEngineeringMix.GestOggetto.IGestioneOggettoMgd cartiglioProfilo = null;

        public static void Start(int activationType)
        {
            utility.impostaVarStd();
            CDPrSez1Command command = new CDPrSez1Command(activationType);
            utility.ripristinaVar();
        }

        CDPrSez1Form cdForm = null;

        Quatania.CDTranslatorMgd.IDizionarioMgd _diz = (Quatania.CDTranslatorMgd.IDizionarioMgd)Quatania.CDTranslatorMgd.IDizionarioFactoryMgd.getFactory().getDizionario("cdplsez.dll");

        /// <summary>
        /// Single-section profile command. It runs the same checks and allocations as
        /// CDPrSezCommand with CD_CLS_SEZ_PROF1, then loads either a picked existing section or a
        /// new one at a point inside the frame before showing the dialog.
        /// </summary>
        public CDPrSez1Command(int activationType)
        {
            if (!Quatania.ProjectManager.CDProjectManager.IsCDInizializzato()) return;

            if (!utility.verificaAmbienteProfilo())
            {
                MessageBox.Show(_diz.TrMsg("Funzione non abilitata per l'oggetto attivo"));
                return;
            }
            String cdDir = Quatania.ProjectManager.CDProjectManager.Utils().GetCDPath();
            
            String layerSezioni = CDUtilsMgd.getDefaultSettings("LAYER", "SEZIONI", cdDir);

            Quatania.CADInterfaceMgd.IEntityIDMgd entityId = Quatania.ProjectManager.CDProjectManager.Utils().GetOggettoAttivo();
            if (entityId == null)
            {
                MessageBox.Show(_diz.TrMsg("Impossibile leggere i dati del cariglio corrente"));
                return;
            }

            // Allocazione dell'oggetto grafico per la gestione degli oggetti finiti
            cartiglioProfilo = (Quatania.CDEngineeringMix.GestOggetto.IGestioneOggettoMgd)CDEngineeringMix.CDEngineeringFactory.allocaICDObject(entityId, (CDFoundationMix.ICDObjectMgd.CdInterfaceTypes)CDFoundationMix.ICDObjectMgd.CdInterfaceTypes.CD_ICARTIGLIOPROFILO);
            
            Quatania.CDEngineeringMix.Sezione.ISezioniMgd sezioni = (Quatania.CDEngineeringMix.Sezione.ISezioniMgd)CDEngineeringMix.CDEngineeringFactory.allocaICDObject((Int32)CDFoundationMix.ICDObjectMgd.CdInterfaceTypes.CD_IINTF_SEZIONI);
            sezioni.Inizializza((Int32)CDFoundationMix.coreClass.CD_CLS_SEZ_PROF1);
            
            Quatania.CADInterfaceMgd.IEntityIDMgd sezioneId = null;
            // layerSezioni is passed by ref because SelezionaSezione may replace it with the
            // picked section's own layer; the form below receives whichever value results.
            int selSez = SelezionaSezione(ref layerSezioni, out sezioneId, activationType);
            if (selSez == 1)
            {
                // An existing section is loaded by id, with 0, 0 passed where the point branch
                // passes the picked x and y.
                cartiglioProfilo.caricaSezioneProfilo(sezioni, sezioneId, 0, 0);

                cdForm = new CDPrSez1Form(cartiglioProfilo, _diz, cdDir, activationType);

                cdForm.aggiungiSezione(sezioni, layerSezioni);             
            }
            else if (selSez == 2)
            {
                bool valPunto = false;
                Quatania.GenericDatoMgd.Point3DMgd punto = null;
                // Unlike the plan command, this loop repeats. A point that caricaSezioneProfilo
                // rejects with zero shows a message and asks again, while a cancelled pick
                // releases both objects and leaves.
                while (valPunto == false)
                {
                    if (CADFactoryMgd.CADFactory.GetGeneralUtils().GetPoint(null, _diz.TrMsg("Punto di inserimento sezione singola: "), out punto) > 0)
                    {
                        if (cartiglioProfilo.caricaSezioneProfilo(sezioni, null, punto.x, punto.y) != 0)
                            valPunto = true;
                        else
                            MessageBox.Show(_diz.TrMsg("Il punto deve essere interno al cartiglio!"));
                    }
                    else
                    {
                        cartiglioProfilo.liberaPtr();
                        sezioni.liberaPtr();
                        return;
                    }
                }

                cdForm = new CDPrSez1Form(cartiglioProfilo, _diz, cdDir, activationType);

                cdForm.aggiungiSezione(sezioni, layerSezioni);
            }
            else
            {
                cartiglioProfilo.liberaPtr();
                sezioni.liberaPtr();
                return;
            }

            // As in CDPlSez1Command only the first group member is checked, but when it exists the
            // whole sections object is drawn through DisegnaSezioniProfilo.
            if (cdForm != null && cdForm.ShowDialog() == DialogResult.OK)
            {
                Quatania.CDFoundationMix.Group.IGroup sezioniGroup = null;
                sezioniGroup = sezioni.getSezioniGroup();

                Quatania.CDEngineeringMix.Sezione.ISezioneMgd sezione = null;
                foreach (Quatania.CDFoundationMix.Group.IGroupMember member in sezioniGroup)
                {
                    sezione = (Quatania.CDEngineeringMix.Sezione.ISezioneMgd)member.getContenuto();
                    break;
                }
                if (sezione != null)
                {
                    cartiglioProfilo.DisegnaSezioniProfilo(sezioni);
                }
            }

            // Both objects are released whether or not the dialog was confirmed.
            cartiglioProfilo.liberaPtr();
            sezioni.liberaPtr();
        }

        /// <summary>
        /// Seleziono una sezione
        /// </summary>        
        int SelezionaSezione(ref string layerSezioni, out Quatania.CADInterfaceMgd.IEntityIDMgd sezioneId, int activationType)
        {
            // Profile version of the picker. It accepts only CD_CARTIGLIO entities whose xdata
            // holds CD-CIVIL_DESIGN-CD-RR followed by CD_CLS_SEZ1, returning 1 for those and 2
            // when the pick result is not 1. Any other pick shows a message and prompts again;
            // there is no conversion choice here.
            Quatania.GenericDatoMgd.Point3DMgd pt = null;
            // Flag di controllo sulla validità della sezione                    
            bool validApp = false;
            // Flag di controllo sulla validità dei dati
            bool validDati = false;

            Quatania.CADInterfaceMgd.IEntityUtilsMgd entityUtils = Quatania.CADFactoryMgd.CADFactory.GetEntityUtils();     

            // Selezione della sezione
            do
            {                
                // Flag di controllo sulla conferma della sezione per apportare modifiche
                int flagFind;

                flagFind = entityUtils.SelEntity(_diz.TrMsg("\nSelezionare una sezione da modificare(ESC per inserire una nuova sezione)..."), out sezioneId, out pt);

                if (flagFind == 1)
                {
                    // Entities that are not frames are rejected with a message, and the loop
                    // prompts again.
                    if (sezioneId.GetGraphicalType() == (Int32)Quatania.GenericDatoMgd.CdGraphTypesMgd.CD_CARTIGLIO)
                    {
                        Quatania.CADInterfaceMgd.CADDatoArrayMgd xDataCad = new Quatania.CADInterfaceMgd.CADDatoArrayMgd();
                        // Unlike the plan picker, a frame without readable xdata is simply
                        // rejected, with no offer to convert.
                        if (sezioneId.GetXData(xDataCad) == 1 && xDataCad.GetCount() != 0)
                        {
                            for (int i = 0; i < xDataCad.GetCount(); i++)
                            {
                                // Ciclo dell'xdata alla ricerca di una sezione
                                if (xDataCad[i].GetStringa() == "CD-CIVIL_DESIGN-CD-RR" &&
                                    xDataCad[i + 1].GetIntero() == (int)CDFoundationMix.coreClass.CD_CLS_SEZ1)
                                {
                                    Quatania.CADInterfaceMgd.CADDatoArrayMgd dArray = new Quatania.CADInterfaceMgd.CADDatoArrayMgd();
                                    dArray.Add(8);
                                    sezioneId.GetDato(dArray);
                                    String layerAttivoAttrezzi = dArray[0].GetStringa();
                                    validDati = true;

                                    // With activationType 0 the caller's layer is replaced,
                                    // through ref, by the section's own layer even when they
                                    // differ. With any other value a differing layer only triggers
                                    // the warning and the caller keeps its layer. Example:
                                    // activationType 0, configured layer A, section on B:
                                    // layerSezioni becomes B and no message appears.
                                    if (layerAttivoAttrezzi != layerSezioni && activationType != 0)
                                    {
                                        MessageBox.Show(_diz.TrMsg("Attenzione! La sezione verrà portate sul layer ") + layerSezioni);
                                    }
                                    else
                                    {
                                        layerSezioni = layerAttivoAttrezzi;
                                    }
                                    return 1;
                                }
                            }

                            if (!validDati)
                            {
                                MessageBox.Show(_diz.TrMsg("Tipo di sezione non valido!"));
                                validApp = false;
                            }
                        }
                        else
                        {
                            MessageBox.Show(_diz.TrMsg("Entità non valida!"));
                            validApp = false;
                        }
                    }
                    else
                    {
                        MessageBox.Show(_diz.TrMsg("Entità non valida!"));
                        validDati = false;
                        validApp = false;
                    }
                }
                else
                {
                    // Any pick result other than 1 returns 2, and the constructor then asks for a
                    // point inside the frame.
                    return 2;
                }
            } while (!validApp);
            return 1;
        }
    }
}
