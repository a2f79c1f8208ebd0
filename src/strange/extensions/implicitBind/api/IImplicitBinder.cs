using UnityEngine;
using strange.framework.api;

namespace strange.extensions.implicitBind.api
{
	/// <summary>
	/// Namespaces are passed as an array of names.
	/// </summary>
	public interface IImplicitBinder
	{
		//Scans the assembly for classes marked with [Bind]
		void ScanForAnnotatedClasses(string[] usingNamespaces);
	}
}
