// Stand-in for the app-exists bridge (a native plugin): only packages in Installed count as installed.
using System.Collections.Generic;

public static class AppExists
{
	public static HashSet<string> Installed = new HashSet<string>();

	public static bool CheckIfAppExists(string package)
	{
		return package != null && Installed.Contains(package);
	}
}
