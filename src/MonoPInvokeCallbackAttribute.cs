using System;



/// <summary>
/// This class is required anytime you pass a method to the C++ world via delegates and HAS to be present
/// in all versions of the plugins!
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : Attribute
{
	/// <summary>
	/// The type argument is not stored; only the attribute's presence matters.
	/// </summary>
	public MonoPInvokeCallbackAttribute( Type type )
	{}
}
