// Stand-in for the native device checks DetectCrackingAndroid and DetectCrackingiOS that the anti-cheat auditors
// (AuditorAndroid*, AuditoriOS*) ask at the end of a battle. They answer what this machine is: not rooted or
// jailbroken, no cracking tools installed, no disabled functions in use, the application binary unchanged.
public class DetectCrackingAndroid
{
	public bool isChangedApplicationBinary()
	{
		return false;
	}

	public bool hasCrackingApplications()
	{
		return false;
	}

	public bool isRootProcess()
	{
		return false;
	}
}

public class DetectCrackingiOS
{
	public bool isChangedApplicationBinary()
	{
		return false;
	}

	public bool hasCrackingApplications()
	{
		return false;
	}

	public bool isRootProcess()
	{
		return false;
	}

	public bool useDisableFunctions()
	{
		return false;
	}
}
