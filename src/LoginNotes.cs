/// <summary>
/// Notification type that LoginCommand matches to trigger account login.
/// </summary>
public class LoginNotes
{
    public const string REQUEST_LOGIN = "REQUEST_LOGIN";
}
