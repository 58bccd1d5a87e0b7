// The login scene's entry script: shows the login screen; update keeps the logo screen to the
// login step alone, hiding it while the server list or role creation is shown.
public class LoginEntry
{
	public LoginEntry()
	{
		UILogin.simpleShow();
	}

	public void update()
	{
		if (UISelectServer.isSimpleShow() || UISelectRole.isSimpleShow())
		{
			UILogin.simpleHide();
		}
	}
}
