/*
 * Editor variant of the test data context, which Ninject injects and which reads its configuration
 * from the editor data folder.
 */
using Zallanex.DataLayer.GeneratedAmf;

using Ninject;
 
using TalriTec.Infrastructure;


public class ZallanexAmfTestDataContextEditor : ZallanexAmfTestDataContext
{
    [Inject]
    public ZallanexAmfTestDataContextEditor( IAssetManager assetManager )
    : base( new Zallanex.Services.ConfigurationService( TalriTec.FancyTools.MhlSettings.DataFolders.Editor ), assetManager ) {}
}
