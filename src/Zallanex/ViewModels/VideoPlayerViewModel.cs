/*
 * Creates a toggle command on awake that opens the widget if closed and closes it if open. The
 * command is registered with GlobalCommands.ToggleVideos.
 */
using TalriTec.Interactive;
using Ninject;

namespace Zallanex.ViewModels
{	
	public class VideoPlayerViewModel : GuiWidgetViewModel
	{
		public VideoPlayerViewModel ()
		{
			
		}
		#region Actions
		
		public ICommand  ToggleCommand          { get; private set; }

		#endregion
		
		protected override void OnAwake ()
		{
			ToggleCommand   = new DelegateCommand(()   => 
			                                      {
				if (IsOpen)
				{
					Close();
				}
				else
				{
					Open ();
				}
			});
			
			// Registration makes the toggle reachable through the shared ToggleVideos command.
			GlobalCommands.ToggleVideos.RegisterCommand(ToggleCommand);
		}			
	}
}
