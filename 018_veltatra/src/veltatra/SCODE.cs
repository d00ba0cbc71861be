/*
 * Names four COM result codes as unsigned values to compare returned HRESULTs.
 */
namespace veltatra
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public enum SCODE : uint
	{
		S_OK                = 0x00000000,
		E_POINTER           = 0x80004003,
		E_NOINTERFACE       = 0x80004002,
		CONNECT_E_NOCONNECTION = 0x80040200
	}
}
