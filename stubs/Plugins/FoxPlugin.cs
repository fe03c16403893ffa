// Stand-in for the F.O.X push/analytics SDK (FoxPlugin): there is no analytics or push server here,
// so what the game reports (sessions, conversions, LTV points and their parameters) goes nowhere.
public static class FoxPlugin
{
	public static void sendStartSession() { }

	public static void sendConversion(string returnUrl) { }

	/// <summary>Registers for push messages with the sender id (Android project number).</summary>
	public static void registerForRemoteNotifications(string senderId) { }

	/// <summary>An LTV point reached; it would carry the parameters added before it.</summary>
	public static void sendLtv(int ltvId) { }

	public static void addParameter(string name, string value) { }
}
