using System;
using System.Windows;

namespace ImportFiles.Rul
{
  public partial class Frame : Window
  {
    // The ruleset whose editor this dialog shows
    private Ruleset RS;

    public Frame(Ruleset ruleset)
    {
      InitializeComponent();
      RS = ruleset;
      // the same editor that the host embeds, so "Save", "Close" and CanCloseRS reach it
      var editor = (wpfRSUI)RS.GetRulesetControl();
      // setting Ruleset runs ReadSettings, so a reused editor drops edits an earlier Cancel discarded
      editor.Ruleset = RS;
      ccEditor.Content = editor;
    }

    private void btnOK_Click(object sender, RoutedEventArgs e)
    {
      RS.OnSet("Save", null);
      DialogResult = true;
    }

    protected override void OnClosed(EventArgs e)
    {
      // Cancel, the close box or Escape discard the unsaved edits
      if (DialogResult != true)
        RS.OnSet("Close", null);
      // let go of the editor: GetRulesetControl hands the same one to the next dialog
      ccEditor.Content = null;
      base.OnClosed(e);
    }
  }
}
