/*
 * Reads and writes the clipboard through GUIUtility's non-public static systemCopyBuffer property,
 * found by reflection. The PropertyInfo is looked up on first use and cached, and the lookup
 * throws if the property cannot be found.
 */
using System.Reflection;

public class ClipboardHelper
{
	private static PropertyInfo m_systemCopyBufferProperty = null;
	
	private static PropertyInfo GetSystemCopyBufferProperty()
	{
		if (m_systemCopyBufferProperty == null)
		{
			System.Type t = typeof(UnityEngine.GUIUtility);
			// Static and NonPublic must both be given, or GetProperty will not match a static
			// non-public property.
			m_systemCopyBufferProperty = t.GetProperty("systemCopyBuffer", BindingFlags.Static | BindingFlags.NonPublic);
			if (m_systemCopyBufferProperty == null)
				throw new System.Exception("Can't access internal member 'GUIUtility.systemCopyBuffer' it may have been removed / renamed");
		}
		
		return m_systemCopyBufferProperty;
	}
	
	public static string clipBoard
	{
		get
		{
			PropertyInfo P = GetSystemCopyBufferProperty();
			// Null is passed as the target because the property is static.
			string getValue = (string)P.GetValue(null, null);
			return getValue;
		}
		set
		{
			PropertyInfo P = GetSystemCopyBufferProperty();
			P.SetValue(null, value, null);
		}
	}
}
