/*
 * COM dispatch event interface through which DatabaseNotifier raises IsCompleted to clients.
 */
using System.Runtime.InteropServices;

namespace InteroperCL
{
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface MyEvents
	{
		[DispId(1)]
		void IsCompleted(object source, string respStr, bool isComplete);
	}
}
