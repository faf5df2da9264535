/*
 * A widget view model that only receives the data context and the asset manager by injection and
 * has no behaviour of its own.
 */
using Ninject;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.ViewModels;

public class MatchWinAnim : GuiWidgetViewModel
{
    [Inject]
    private ZallanexAmfTestDataContext DataContext { get; set; }
    [Inject]
    public TalriTec.Infrastructure.IAssetManager AssetManger { get; set; }
}
