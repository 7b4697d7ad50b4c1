using System;
using ImportFiles.Rul;

namespace Example
{
  // Does the workflow host's part: creates the ruleset, opens its editor as a dialog, prints the
  // events it fires and, when the dialog is closed with OK, the ruleset text.
  static class Program
  {
    [STAThread]
    static void Main()
    {
      var ruleset = new Ruleset();
      ruleset.RulesetEvent += (name, value) => Console.WriteLine(name);
      if (ruleset.ShowRuleset() == 1)
        Console.WriteLine(ruleset.GetRuleset());
    }
  }
}
