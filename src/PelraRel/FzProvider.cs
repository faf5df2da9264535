/*
 * Supplies the player level, version and support details, takes a loaded notification, and
 * declares a parameterless delegate.
 */
namespace PelraRel
{
	public delegate void RunnableDelegate();
	
	public interface IFzProvider
	{
		int getPlayerLevel();
		
		string getVersion();
		
		string getSupportId();
		
		string getSupportExtra();
		
		void onFunzayLoaded();
	}
}
