// The login scene's entry script: shows the login screen, or, when the player came back to choose
// a server and role, the server list; update keeps the logo screen to the login step alone,
// hiding it while the server list or role creation is shown.
public class LoginEntry
{
	public LoginEntry()
	{
		if (LocalMng.Instance.m_isReturnSelectRole)
		{
			LocalMng.Instance.m_isReturnSelectRole = false;
			UISelectServer.simpleShow(0, -1);
		}
		else
		{
			UILogin.simpleShow();
		}
	}

	public void update()
	{
		if (UISelectServer.isSimpleShow() || UISelectRole.isSimpleShow())
		{
			UILogin.simpleHide();
		}
	}
}
