// One name for each class that the code calls by two (the rename from Mhl to Zallanex was left half-way):
// the alias points the other spelling at the class that is declared.
global using MhlAmfTestDataContext = Zallanex.DataLayer.GeneratedAmf.ZallanexAmfTestDataContext;
global using ZallanexKernel = Zallanex.Infrastructure.MhlKernel;
global using ZallanexNinjectSettings = MhlNinjectSettings;
global using ZallanexUtils = MhlUtils;
global using ZallanexSettings = TalriTec.FancyTools.MhlSettings;
global using ZallanexUpdateManager = Zallanex.Services.MhlUpdateManager;
global using ZallanexLuasrv = Zallanex.Net.MhlLuasrv;
global using ZallanexJsTreeRegistryConfig = Zallanex.Infrastructure.MhlJsTreeRegistryConfig;
global using MhlEditorAmfDataContext = Zallanex.DataLayer.Amf.ZallanexEditorAmfDataContext;
global using IZallanexEditorDataContext = Zallanex.Infrastructure.IMhlEditorDataContext;
