namespace Rendavan.Beans
{
	/// <summary>
	/// An update of a System Updates session.
	/// </summary>
	public class Update
	{
	}
}
