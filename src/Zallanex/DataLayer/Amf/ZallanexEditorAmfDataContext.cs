/*
 * An editor-side AMF data context that Ninject builds from the editor config and asset manager. It
 * exposes the context config and dictionaries of contexts, rooms and room visuals, each keyed by
 * int.
 */
using System.Collections.Generic;

using Interlace.Amf;
using TalriTec.FancyAmf;
using Ninject;

using TalriTec.Infrastructure;



using Zallanex.Infrastructure;



namespace Zallanex.DataLayer.Amf
{
	public class ZallanexEditorAmfDataContext : AmfContext, IZallanexEditorDataContext
	{
        [Inject]
        public ZallanexEditorAmfDataContext( IEditorConfig config, IEditorAssetManager assetManager )
            : base( config, assetManager )
        {
            // Replaces the shared static default AmfRegistry with a new one each time a context is
            // constructed.
            AmfRegistry.defaultAmfRegistery = new AmfRegistry();
        }

		public ContextConfig contextConfig {get; set;}
		
		public Dictionary< int, Contexts > contexts { get; set;}
		
		public Dictionary< int, RoomEditor > rooms { get; set;}
		
		public Dictionary< int, RoomVisualEditor > roomVisuals { get; set;}
    }
}
