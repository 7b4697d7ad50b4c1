// Stand-in for the host's application service type library: only the members this plug-in calls.
// The service itself is a server reached through COM by its CLSID and is not rebuilt; where it is
// absent, the editor shows its own error message and leaves the folder empty.
namespace DCAppleLib
{
	public enum EStorageMode
	{
		storeDefault
	}

	public interface DirectAppList
	{
		bool OpenApplication(string strName, out IDCAppInfo oAppInfo);
	}

	public interface IDCAppInfo
	{
		string Name { get; }
		int Version { get; }
		bool GetKeyValue(string strKey, EStorageMode eMode, bool bFlag, out string strValue);
		bool LockForEdit(int nVersion, out string strInfo);
		string GetLastError();
		bool SetKeyValueKXP(string strKey, string strValue);
		bool Save();
		bool Publish();
	}
}
