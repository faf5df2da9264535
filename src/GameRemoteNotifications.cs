/*
 * View model whose start and pause hooks have empty bodies.
 */
using TalriTec.Mvvm;

public class GameRemoteNotifications : ViewModelBase
{
    protected override void OnStart()
    {
    }

    public void OnApplicationPause(bool pauseStatus)
    {
    }
}
