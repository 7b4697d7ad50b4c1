// Stand-in for the host's document-object type library: only the members this plug-in calls.
// The host creates these objects and hands them in through Ruleset.OnSet.
namespace TDCOLib
{
	public interface IDCO
	{
	}

	public interface IDCOSetup
	{
		string Path { get; }
	}

	public interface IDCOSetupNode
	{
	}
}
