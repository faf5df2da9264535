/*
 * Event carrying a page code string in a public field set by the constructor.
 */
using TalriTec.EventModel;

public class OpenPhonePageEventArgs
{
	public string m_strPageCode;
    public OpenPhonePageEventArgs(string strPageCode)
    {
		m_strPageCode = strPageCode;
    }
}

public class OpenPhonePageEvent : CompositeEvent<OpenPhonePageEventArgs>
{
}
