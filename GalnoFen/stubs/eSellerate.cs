// Stands in for eSellerateWrapper, the wrapper of the eSellerate licensing SDK (its native
// engine and licence server), which this host lacks. Program.Main makes one and calls it only
// when its licence check fails. With no licence server to ask, every check and activation is
// refused with the code below, and eSellerErrorString gives its text.
namespace eSellerateWrapper
{
	public class eSellerate
	{
		public const int NO_LICENCE_SERVER = 1;

		public int eSellerQuickCheck(string strSerialNumber)
		{
			return NO_LICENCE_SERVER;
		}

		public int eSellerActivate(string strSerialNumber, bool bManual)
		{
			return NO_LICENCE_SERVER;
		}

		public string eSellerErrorString(int nError)
		{
			if (nError == NO_LICENCE_SERVER)
			{
				return "The licence server can't be reached from this computer, so the serial number can't be checked.";
			}
			return "Unknown licence error.";
		}
	}
}
