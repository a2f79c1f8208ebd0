/// <summary>
/// NotDetermined is 0 and so the default value.
/// </summary>
public enum OSNotificationPermission {
    NotDetermined,      //The application never attempts to register was started         
    Authorized,        // The user accepted push
    Denied,            // The user denied push
}
