/*
 * Passes its object array to ICBase and adds nothing of its own.
 */
namespace DalteLin
{
	class ICUSB : ICBase
	{

		public ICUSB(IfaceObj[] ICObjects) : base(ICObjects) { }


	}
}
