/// <summary>
/// Assert handling levels, plus an event delegate taking file-system ErrorEventArgs.
/// </summary>
public enum AssertTreat : int
{
	Ignore = 0,
	Warning = 1,
	Error = 2,
	BreakAfterAssert = 3,
}

public delegate void ErrorEventHandler(object sender, System.IO.ErrorEventArgs e);
