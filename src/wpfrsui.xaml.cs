using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

using DCAppleLib;

using System.Windows.Forms;

using System.Runtime;
using System.Runtime.InteropServices;
using TDCOLib;

using System.ComponentModel;
using ImportFiles.Rul.Properties;

namespace ImportFiles.Rul
{
  public partial class wpfRSUI : System.Windows.Controls.UserControl
  {
    // --- ImportFiles Ruleset System User Interface (RS-UI) ---
    //
    // This class implements the WPF-based user interface for the Document Processing Module (DPM)
    // ruleset "ImportFiles".
    //
    // To help with the implementation of this UI, I've broken down the class into the following general sections:
    //    * Ruleset properties
    //        - Ruleset: Property holding the Ruleset object
    //		  - SettingsControls: Field holding the array of WPF controls bound to ruleset properties
    //    * UI ruleset (Ruleset) methods and events:
    //        - ReadSettings(): sets the UI to the current ruleset
    //		  - savedata(): writes UI to the current ruleset
    //    * UI field event handlers, logic, and local methods
    //       - Save(), Restore(), OnChange(), SendChangedEventToFastDoc(), SetApplicationName()
    //       - wpfRSUI(): constructor for the ruleset UI
    //       - btnPath_Click(), filetypes_CheckChanged(), a_CheckChanged(), etc.: respective event handlers
    //    * Support for the DCO UI and ApplicationServices
    //       - SetSetupDCO(), SetCurrentSetupDCO()
    //       - WriteAppServiceValues(), ReadAppServiceValues(), ReadFromAppService(), WriteToAppService()

    // --- Ruleset properties ---

    const string SettingsSeparator = ";<|>";

    // app service keys
    // the keys are prefixed by the workflow name in the form OR the application name if the first isn't given
    const string ASKeySourceFolder = "vscanimagedir"; // source folder of the import
    const string ASKeyCopyFolder = "copyimagedir"; // folder receiving copies of the imported files
    const string ASKeyProblemFolder = "problemimagedir"; // folder receiving files that could not be imported

    // Holds the Ruleset object
    private Ruleset RS;

    // Holds the array of WPF controls bound to ruleset properties
    private WpfSettingsControl[] SettingsControls;

    private bool RSUILoaded = false;
    IDCOSetupNode oDCOSetupNode = null;
    IDCOSetup oDCOSetup = null;
    IDCO oDCO = null;
    IDCO oCurrentDCO = null;

    // Internal property for accessing the Ruleset object
    internal Ruleset Ruleset
    {
      get { return RS; }
      set
      {
        RS = value;
        ReadSettings();
      }
    }


    private void BindSettingsToControls()
    {
      // The order of this array is the serialization order used by SettingsToString,
      // ControlsToString and Restore, so reordering, inserting or removing an entry shifts every
      // stored value onto a different property. Append new controls at the end.
      SettingsControls = new WpfSettingsControl[] {
        new WpfSettingsControl(edRS, "RSName"),
        new WpfSettingsControl(this.chkDOC, "TypeDOC"),
        new WpfSettingsControl(this.chkGIF, "TypeGIF"),
        new WpfSettingsControl(this.chkHTML, "TypeHTML"),
        new WpfSettingsControl(this.chkJPEG, "TypeJPEG"),
        new WpfSettingsControl(this.chkMSG, "TypeMSG"),
        new WpfSettingsControl(this.chkPDF, "TypePDF"),
        new WpfSettingsControl(this.chkPNG, "TypePNG"),
        new WpfSettingsControl(this.chkRTF, "TypeRTF"),
        new WpfSettingsControl(this.chkTIFF, "TypeTIFF"),
        new WpfSettingsControl(this.chkTXT, "TypeTXT"),
        new WpfSettingsControl(this.chkXLS, "TypeXLS"),
        new WpfSettingsControl(this.chkZIP, "TypeZIP"),
        new WpfSettingsControl(this.chkALL, "TypeAll"),
        new WpfSettingsControl(this.chkCustom, "TypeCustom"),
        new WpfSettingsControl(this.edCustomValue, "TypeCustomValue"),
        new WpfSettingsControl(this.rbbydate, "SortDate"),
        new WpfSettingsControl(this.rbbyname, "SortName"),
        new WpfSettingsControl(this.chkIgnoreSub, "IgnoreSub"),
        new WpfSettingsControl(this.chkDeleteSub, "DeleteSub"),
        new WpfSettingsControl(this.chkMultipage, "Multipage"),
        new WpfSettingsControl(this.edMaxDocs, "MaxDocs"),
        new WpfSettingsControl(this.rbone, "Count01"),
        new WpfSettingsControl(this.rbten, "Count10"),
        new WpfSettingsControl(this.rbtwentyfive, "Count25"),
        new WpfSettingsControl(this.rbfifty, "Count50"),
        new WpfSettingsControl(this.rbonehundred, "Count100"),
        new WpfSettingsControl(this.rbCustom, "CountCustom"),
        new WpfSettingsControl(this.rbALL, "CountAll"),
        new WpfSettingsControl(this.chkProbFolder, "ProblemFolder"),
        new WpfSettingsControl(this.chkCopyFolder, "CopyFolder"),
      };
    }
    // --- Task statuses ---

    int[] TaskStatuses = { 0, 1, 2, 4, 8 };

    // --- UI field event handlers, logic, and local methods ---

    // Holds the serialized settings as of last-save or load since DPM does not offer undo
    string PreviousSettings = "";

    // --- Constructors ---

    public wpfRSUI()
    {
      InitializeComponent();
      BindSettingsToControls();
    }

    public wpfRSUI(Ruleset ruleset)
    {
      // Holding the flag at true while the ruleset is loaded keeps the initial Read calls from
      // firing "Updated". It is cleared only after loading, so the first real edit sends the
      // event.
      bChangeSentToFastDoc = true;
      InitializeComponent();
      BindSettingsToControls();
      this.Ruleset = ruleset;
      bChangeSentToFastDoc = false;
    }

    protected override void OnRender(DrawingContext drawingContext)
    {
      base.OnRender(drawingContext);
    }

    private void UserControl_Unloaded(object sender, RoutedEventArgs e)
    {
    }

    // Helper function to set the UI to the current ruleset
    private void ReadSettings()
    {
      if (RS == null || SettingsControls == null)
        return;

      // RSUILoaded stays false while the controls are filled, so the change handlers triggered by
      // setting control values neither save nor fire events.
      RSUILoaded = false;
      foreach (var control in SettingsControls) control.Read(RS);

      // Clearing bAppSvcRead forces the folder values to be read again for this ruleset instead of
      // keeping those of the previous one.
      bAppSvcRead = false;
      ReadAppServiceValues();
      // The restore point is taken after the folders are read, so Restore puts back the folders
      // as they were loaded.
      CreateAppServiceRestorePoint();

      // This snapshot is the baseline that OnCanCloseRS compares against and that Restore writes
      // back.
      PreviousSettings = SettingsToString();
      ProbFolderView();
      CopyFolderView();
      RSUILoaded = true;
    }

    // Helper function to save RS data from the DPM UI
    private bool savedata()
    {
      if (RS == null || SettingsControls == null)
        return false;

      foreach (var control in SettingsControls) control.Write(RS);
      WriteAppServiceValues();

      return true;
    }

    string sApplicationName = "";
    string sWorkflowName = "";

    string sLastFolder = "";
    public string restoreFolder { get; set; }
    public string restoreCopyFolder { get; set; }
    public string restoreProblemFolder { get; set; }

    private void btnPath_Click(object sender, RoutedEventArgs e)
    {
      FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
      folderBrowserDialog1.Description = Properties.Resources.dlgSourceFolder;
      // An empty box falls back to the last folder picked in any of the three dialogs, or to the
      // default set by SetSetupDCO.
      folderBrowserDialog1.SelectedPath = (edFolder.Text.Length > 0) ? edFolder.Text : sLastFolder;
      folderBrowserDialog1.ShowNewFolderButton = true;

      DialogResult result = folderBrowserDialog1.ShowDialog();
      if (result == DialogResult.OK)
      {
        // sLastFolder is shared by all three folder dialogs, so the next dialog opens where this
        // one ended.
        sLastFolder = folderBrowserDialog1.SelectedPath.Trim();
        edFolder.Text = sLastFolder.Trim();
      }
    }


    private void btnCopyPath_Click(object sender, RoutedEventArgs e)
    {
      FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
      folderBrowserDialog1.Description = Properties.Resources.dlgCopyFolder;
      folderBrowserDialog1.SelectedPath = (edCopyFolder.Text.Length > 0) ? edCopyFolder.Text : sLastFolder;
      folderBrowserDialog1.ShowNewFolderButton = true;

      DialogResult result = folderBrowserDialog1.ShowDialog();
      if (result == DialogResult.OK)
      {
        sLastFolder = folderBrowserDialog1.SelectedPath.Trim();
        edCopyFolder.Text = sLastFolder.Trim();
      }
    }


    private void btnBadPath_Click(object sender, RoutedEventArgs e)
    {
      FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
      folderBrowserDialog1.Description = Properties.Resources.dlgProblemFolder;
      folderBrowserDialog1.SelectedPath = (edProblemFolder.Text.Length > 0) ? edProblemFolder.Text : sLastFolder;
      folderBrowserDialog1.ShowNewFolderButton = true;

      DialogResult result = folderBrowserDialog1.ShowDialog();
      if (result == DialogResult.OK)
      {
        sLastFolder = folderBrowserDialog1.SelectedPath.Trim();
        edProblemFolder.Text = sLastFolder.Trim();
      }
    }


    private void Save()
    {
      if (savedata() == false)
        return;

      // The snapshot is taken only after a successful write, so a failed savedata leaves the old
      // baseline in place. The folders get their restore point at the same time.
      PreviousSettings = SettingsToString();
      CreateAppServiceRestorePoint();
      RS.Result = System.Windows.Forms.DialogResult.OK;
      RS.FireEvent("Save", System.Windows.Forms.DialogResult.OK);
    }

    private void Restore()
    {
      if (RS == null || SettingsControls == null)
        return;
      // PreviousSettings holds one value per entry of SettingsControls, in array order, each
      // followed by SettingsSeparator. Splitting leaves one empty trailing piece; the bound on
      // SettingsControls.Length keeps it from being written anywhere.
      var splitted = PreviousSettings.Split(new[] { SettingsSeparator }, StringSplitOptions.None);
      for (var i = 0; i < splitted.Length && i < SettingsControls.Length; ++i)
        SettingsControls[i].WriteStringValue(RS, splitted[i]);

      // Restore puts back the ruleset values and the folder text boxes, and resets the change
      // flag so the next edit notifies again.
      RS.Result = System.Windows.Forms.DialogResult.Cancel;
      RestorePreviousAppService();

      bChangeSentToFastDoc = false;
    }

    private string SettingsToString()
    {
      var result = "";
      foreach (var control in SettingsControls)
        result += control.ReadToString(RS) + SettingsSeparator;
      return result;
    }

    // this is basically a copy of SettingsToString
    private string ControlsToString()
    {
      var result = "";
      foreach (var control in SettingsControls)
        result += control.WriteToString(RS) + SettingsSeparator;
      return result;
    }

    internal void SetApplicationName(string strAppName)
    {
      sApplicationName = strAppName;
      ReadAppServiceValues();
    }
    internal void SetWorkflowName(string strWorkflowName)
    {
      sWorkflowName = strWorkflowName;
      // the keys now carry the workflow prefix, so folders read under the application are read again
      bAppSvcRead = false;
      ReadAppServiceValues();
    }

    private string ReadFromAppService(string sAppName, string appKey)
    {
      EStorageMode eStoreMode = EStorageMode.storeDefault;
      string sDefault = "";
      string sTemp = sDefault;

      IDCAppInfo oDCAppInfo = null;
      DirectAppList oDCAppList = null;
      try
      {
        oDCAppList = (DirectAppList)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("F32F8BBA-35E8-42D3-8317-699B3CB58940")));
      }
      catch (Exception e)
      {
        System.Windows.MessageBox.Show(string.Format(Properties.Resources.msgErrASOpening, e.Message), Properties.Resources.titleASError, System.Windows.MessageBoxButton.OK);
        // On any failure an empty string is returned, which the caller puts into the text box as
        // an empty folder.
        return "";
      }

      if (oDCAppList == null)
      {
        System.Windows.MessageBox.Show(string.Format(Properties.Resources.msgErrASOpening, ""), Properties.Resources.titleASError, System.Windows.MessageBoxButton.OK);
        return "";
      }

      try
      {
        if (!oDCAppList.OpenApplication(sAppName, out oDCAppInfo))
        {
          System.Windows.MessageBox.Show(string.Format(Properties.Resources.msgErrASCouldNotOpenApp, sAppName),
                          Properties.Resources.titleASError, System.Windows.MessageBoxButton.OK);
          return "";
        }
        // A key that has never been set reads as an empty string rather than failing.
        if (!oDCAppInfo.GetKeyValue(appKey, eStoreMode, false, out sTemp))
        {
          // not set
          sTemp = sDefault;
        }
      }
      catch (Exception e)
      {
        System.Windows.MessageBox.Show(string.Format(Properties.Resources.msgErrASOpening, e.Message), Properties.Resources.titleASError, System.Windows.MessageBoxButton.OK);
      }
      finally {

        // The COM objects are released in finally on every path, including the early returns
        // above.
        if (oDCAppInfo != null)
        {
          Marshal.ReleaseComObject(oDCAppInfo);
          oDCAppInfo = null;
        }
        if (oDCAppList != null)
        {
          Marshal.ReleaseComObject(oDCAppList);
          oDCAppList = null;
        }

      }

      return sTemp;
    }

    private void WriteToAppService(string sAppName, string appKey, string keyValue)
    {

      if (appKey == null || keyValue == null)
        return;

      string sDummy;
      IDCAppInfo oDCAppInfo = null;
      DirectAppList oDCAppList = null;
      try
      {
        oDCAppList = (DirectAppList)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("F32F8BBA-35E8-42D3-8317-699B3CB58940")));
      }
      catch (Exception e)
      {
        System.Windows.MessageBox.Show(string.Format(Properties.Resources.msgErrASOpening, e.Message), Properties.Resources.titleASError, System.Windows.MessageBoxButton.OK);
        return;

      }

      if (oDCAppList == null)
      {
        System.Windows.MessageBox.Show(string.Format(Properties.Resources.msgErrASOpening, ""), Properties.Resources.titleASError, System.Windows.MessageBoxButton.OK);
        return;
      }

      try
      {
        if (!oDCAppList.OpenApplication(sAppName, out oDCAppInfo))
        {
          System.Windows.MessageBox.Show(string.Format(Properties.Resources.msgErrASCouldNotOpenApp, sAppName),
                          Properties.Resources.titleASError, System.Windows.MessageBoxButton.OK);
          return;
        }

        // The steps must run in this order: open, lock for edit at the current version, set the
        // key, save, then publish. The first step that fails shows its message and stops, so later
        // steps never run on a partial state.
        if (!oDCAppInfo.LockForEdit(oDCAppInfo.Version, out sDummy))
        {
          System.Windows.MessageBox.Show(string.Format(Properties.Resources.msgErrASOpening,
                                         oDCAppInfo.GetLastError()),
                          Properties.Resources.titleASError, System.Windows.MessageBoxButton.OK);
          return;
        }

        if (!oDCAppInfo.SetKeyValueKXP(appKey, keyValue))
        {
          System.Windows.MessageBox.Show(string.Format(Properties.Resources.msgErrASCouldNotWrite,
                                  appKey, oDCAppInfo.GetLastError()), Properties.Resources.titleASError, System.Windows.MessageBoxButton.OK);
          return;
        }
        if (!oDCAppInfo.Save())
        {
          System.Windows.MessageBox.Show(string.Format(Properties.Resources.msgErrASCouldNotWrite,
                                  appKey, oDCAppInfo.GetLastError()), Properties.Resources.titleASError, System.Windows.MessageBoxButton.OK);
          return;
        }
        if (!oDCAppInfo.Publish())
        {
          System.Windows.MessageBox.Show(string.Format(Properties.Resources.msgErrASCouldNotPublish,
                                  appKey, oDCAppInfo.GetLastError()), Properties.Resources.titleASError, System.Windows.MessageBoxButton.OK);
          return;
        }

      }
      catch (Exception e)
      {
        System.Windows.MessageBox.Show(string.Format(Properties.Resources.msgErrASCouldNotWrite,
                                appKey, e.Message), Properties.Resources.titleASError, System.Windows.MessageBoxButton.OK);
      }
      finally {

        if (oDCAppInfo != null)
        {
          Marshal.ReleaseComObject(oDCAppInfo);
          oDCAppInfo = null;
        }
        if (oDCAppList != null)
        {
          Marshal.ReleaseComObject(oDCAppList);
          oDCAppList = null;
        }
      }

    } // WriteToAppService

    private string BuildAppKey(string sKey)
            {
      string sRes = "";

      if (sWorkflowName.Length == 0)
      {
        // write prefix for application
        sRes = "*/dco_" + sApplicationName + "/" + sKey;
      }
      else
      {
        // write prefix for workflow
        sRes = "*/dco_" + sWorkflowName + "/" + sKey;
      }
      return sRes;
    }

    bool bAppSvcRead = false;

    /// <summary>
    /// read app service values from the application service
    /// </summary>
    private void ReadAppServiceValues()
    {
      // Reading needs the application name, plus a setup node from SetCurrentSetupDCO; without a
      // workflow name BuildAppKey uses the application prefix. Until both are known the call does
      // nothing, and once it succeeds, later calls do nothing until bAppSvcRead is cleared.
      if (sApplicationName.Length == 0 || bAppSvcRead == true)
        return;

      if (oDCOSetupNode == null)
        return;
      edFolder.Text = ReadFromAppService(sApplicationName, BuildAppKey(ASKeySourceFolder));
      edCopyFolder.Text = ReadFromAppService(sApplicationName, BuildAppKey(ASKeyCopyFolder));
      edProblemFolder.Text = ReadFromAppService(sApplicationName, BuildAppKey(ASKeyProblemFolder));

      if (bAppSvcRead == false)
        CreateAppServiceRestorePoint();

      bAppSvcRead = true;
    }


    /// <summary>
    /// write app service values in UI to the application service
    /// </summary>
    private void WriteAppServiceValues()
    {
      // Nothing is written before the folders have been read once. Otherwise the empty text boxes
      // would overwrite the stored folders.
      if (sApplicationName.Length == 0 || bAppSvcRead == false)
        return;
      // write folders that differ from the stored ones; the restore point is not what is stored
      // once a change has been saved, so it can't tell whether a folder set back needs writing
      if (edFolder.Text != ReadFromAppService(sApplicationName, BuildAppKey(ASKeySourceFolder)))
        WriteToAppService(sApplicationName, BuildAppKey(ASKeySourceFolder), edFolder.Text);
      if (edCopyFolder.Text != ReadFromAppService(sApplicationName, BuildAppKey(ASKeyCopyFolder)))
        WriteToAppService(sApplicationName, BuildAppKey(ASKeyCopyFolder), edCopyFolder.Text);
      if (edProblemFolder.Text != ReadFromAppService(sApplicationName, BuildAppKey(ASKeyProblemFolder)))
        WriteToAppService(sApplicationName, BuildAppKey(ASKeyProblemFolder), edProblemFolder.Text);
    } // WriteAppServiceValues

    /// <summary>
    /// remember the current folder values in UI as restore point
    /// </summary>
    private void CreateAppServiceRestorePoint()
    {
      restoreFolder = edFolder.Text;
      restoreCopyFolder = edCopyFolder.Text;
      restoreProblemFolder = edProblemFolder.Text;
    } // CreateAppServiceRestorePoint

    private void RestorePreviousAppService()
    {
      edFolder.Text = restoreFolder;
      edCopyFolder.Text = restoreCopyFolder;
      edProblemFolder.Text = restoreProblemFolder;

      WriteAppServiceValues();
    } // RestorePreviousAppService
    /// <summary>
    /// check if one of the editable app service values has changed
    /// </summary>
    /// <returns>true, if at least one value has changed</returns>
    private bool AppSvcSettingsHaveChanged()
    {
      if (edFolder.Text != restoreFolder)
        return true;
      if (edCopyFolder.Text != restoreCopyFolder)
        return true;
      if (edProblemFolder.Text != restoreProblemFolder)
        return true;

      return false;
    } // AppSvcSettingsHaveChanged

    internal void SetSetupDCO(IDCOSetup oSetup)
    {
      oDCOSetup = oSetup;

      // Two levels up from the setup file: for a path like C:\App\dcos\x.dco, sDCOsPath is
      // C:\App\dcos and the folder dialogs start in C:\App.
      string sDCOsPath = Directory.GetParent(oSetup.Path).FullName;

      // set the default path to the parent folder of the dcos directory
      sLastFolder = Directory.GetParent(sDCOsPath).FullName;
    }
    internal void SetCurrentSetupDCO(IDCOSetupNode oSetupDCO)
    {
      // The flag is set while the app service values load so that the resulting TextChanged events
      // do not fire "Updated". It is then put back to its earlier value rather than cleared.
      bool bChange = bChangeSentToFastDoc;
      bChangeSentToFastDoc = true;

      oDCOSetupNode = oSetupDCO;
      this.ReadAppServiceValues();

      bChangeSentToFastDoc = bChange;
    }
    internal void SetDCO(IDCO oDCOparam)
    {
      oDCO = oDCOparam;
    }
    internal void SetCurrentDCO(IDCO oDCO)
    {
      oCurrentDCO = oDCO;
    }

    internal void DiscardChanges()
    {
      Restore();
    }

    internal bool OnCanCloseRS()
    {
      // A control not hosted in a parent has nothing to close, so it never prompts.
      if (this.Parent == null)
        return true;

      bool result = true;
      try
      {
        // ControlsToString reflects the current controls. Any difference from the last saved or
        // loaded snapshot, or a changed folder box, counts as unsaved.
        if (PreviousSettings != ControlsToString() || AppSvcSettingsHaveChanged())
        {
          var msgBoxResult = System.Windows.MessageBox.Show(Properties.Resources.msgSaveChanges, Properties.Resources.titleUnsavedChanges, System.Windows.MessageBoxButton.YesNoCancel);
          // Yes saves, No reverts to the snapshot, and Cancel keeps the panel open by returning
          // false.
          if (msgBoxResult == System.Windows.MessageBoxResult.Yes)
            Save();
          else if (msgBoxResult == System.Windows.MessageBoxResult.No)
            Restore();

          result = (msgBoxResult != System.Windows.MessageBoxResult.Cancel);
        }
      }
      catch (Exception e)
      {
        System.Windows.MessageBox.Show(string.Format(Properties.Resources.msgGeneralException, e.Message), Properties.Resources.titleASError, System.Windows.MessageBoxButton.OK);
        // An exception still lets the panel close, so an error here cannot block closing.
        result = true;
      }
      return result;
    }

    internal bool CanCloseRS()
    {
      return OnCanCloseRS();
    }

    internal void OnSaveRS()
    {
      Save();
      bChangeSentToFastDoc = false;
    }


    bool bDCOLocked = false;

    internal void SetDCOLocked(bool bLocked)
    {
      // Lock-back is suppressed while the state is set from outside, so the change is not echoed
      // back as a DCOLocked or DCOUnlocked event.
      bFireLockBack = false;
      bDCOLocked = bLocked;
      bFireLockBack = true;
    }

    bool bFireLockBack = true;
    private void chkDCOLocked_CheckedChanged(object sender, RoutedEventArgs e)
    {
      if (bFireLockBack == true)
        RS.FireEvent(bDCOLocked ? "DCOLocked" : "DCOUnlocked", null);
    }
    private void btnDCOUpdate_Click(object sender, RoutedEventArgs e)
    {
      if (bDCOLocked)
        RS.FireEvent("DCOChanged", null);
    }


    // new events of ui
    bool bChangeSentToFastDoc = true;

    // general onchange event
    private void a_ValueChanged(object sender, TextChangedEventArgs e)
    {
      SendChangedEventToFastDoc();
    }

    // general onchange event
    private void a_CheckChanged(object sender, RoutedEventArgs e)
    {
      SendChangedEventToFastDoc();
    }

    // special onchange event for filetype options
    private void filetypes_CheckChanged(object sender, RoutedEventArgs e)
    {
     
      //-- set tiff to be checked if no other document type is chosen

      try
      {

        // === prefilters ==========================================================================

        // activate TIFF when no other type is selected
        if (NonTiffChecked() == false)
          chkTIFF.IsChecked = true;

        // if tiff is not set, it can never be multipage
        if (chkTIFF.IsChecked == false)
          chkMultipage.IsChecked = false;

        // when another document filetype is checked, multipage is not possible.
        chkMultipage.IsEnabled = (chkTIFF.IsChecked.Value == true) && (NonTiffChecked() == false);

        // While multipage is on, all other type checkboxes and the custom value are disabled, so
        // no type can be added next to multipage TIFF.
        FileTypesEnabled(chkMultipage.IsChecked.Value == false);
      }
      catch (Exception)
      {
      }

      SendChangedEventToFastDoc();
    }


    bool NonTiffChecked()
    {
      try
      {
        // IsChecked.Value throws for an indeterminate (null) state. The catch then returns false,
        // as if only TIFF were chosen.
        if (chkDOC.IsChecked.Value == true)
          return true;
        if (chkGIF.IsChecked.Value == true)
          return true;
        if (chkHTML.IsChecked.Value == true)
          return true;
        if (chkJPEG.IsChecked.Value == true)
          return true;
        if (chkMSG.IsChecked.Value == true)
          return true;
        if (chkPDF.IsChecked.Value == true)
          return true;
        if (chkPNG.IsChecked.Value == true)
          return true;
        if (chkRTF.IsChecked.Value == true)
          return true;
        if (chkTXT.IsChecked.Value == true)
          return true;
        if (chkXLS.IsChecked.Value == true)
          return true;
        if (chkZIP.IsChecked.Value == true)
          return true;
        if (chkALL.IsChecked.Value == true)
          return true;
        if (chkCustom.IsChecked.Value == true)
          return true;
      }
      catch (Exception)
      {
      }
      return false;
    }
    void FileTypesEnabled(bool flag)
    {
      chkDOC.IsEnabled = flag;
      chkGIF.IsEnabled = flag;
      chkHTML.IsEnabled = flag;
      chkJPEG.IsEnabled = flag;
      chkMSG.IsEnabled = flag;
      chkPDF.IsEnabled = flag;
      chkPNG.IsEnabled = flag;
      chkRTF.IsEnabled = flag;
      chkTXT.IsEnabled = flag;
      chkXLS.IsEnabled = flag;
      chkZIP.IsEnabled = flag;
      chkALL.IsEnabled = flag;
      chkCustom.IsEnabled = flag;
      edCustomValue.IsEnabled = flag;
    }
    // general onchange event, but here without ui related data changed event
    private void a_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      OnChange();
    }

    // general lost focus event
    private void a_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
    {
    }



    void CopyFolderView()
    {
      // The copy folder path and its browse button can be edited only while the copy folder option
      // is checked.
      bool flag = chkCopyFolder.IsChecked.Value;
      edCopyFolder.IsEnabled = flag;
      btnCopyPath.IsEnabled = flag;
    }
    private void a_chkCopyFolderChanged(object sender, RoutedEventArgs e)
    {
      CopyFolderView();
      OnChange();
    }

    void ProbFolderView()
    {
      // The problem folder path and its browse button can be edited only while the problem folder
      // option is checked.
      bool flag = chkProbFolder.IsChecked.Value;
      edProblemFolder.IsEnabled = flag;
      btnBadPath.IsEnabled = flag;
    }
    private void a_chkProbFolderChanged(object sender, RoutedEventArgs e)
    {
      ProbFolderView();
      OnChange();
    }


    private void OnChange()
    {
      // Changes made while loading are ignored. After loading, the ruleset is written at once,
      // before the change event is sent.
      if (RSUILoaded == false)
        return;

      // hard save after hard change!
      savedata();
      SendChangedEventToFastDoc();

    }

    private void SendChangedEventToFastDoc()
    {
      if (RSUILoaded == false)
        return;

      if (RS != null)
      {
        // "Updated" is sent at most once until bChangeSentToFastDoc is reset by Restore or
        // OnSaveRS, so a burst of edits produces a single notification.
        if (bChangeSentToFastDoc == false)
        {
          // PostMessage FastDoc
          RS.FireEvent("Updated", null);
          bChangeSentToFastDoc = true;
        }
      }
    }

    private void edCopyFolder_TextChanged(object sender, TextChangedEventArgs e)
    {
      SendChangedEventToFastDoc();
    }

    private void edProblemFolder_TextChanged(object sender, TextChangedEventArgs e)
    {
      SendChangedEventToFastDoc();
    }
  }
}
