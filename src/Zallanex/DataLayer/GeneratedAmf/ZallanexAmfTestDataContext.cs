/*
 * Keeps the game's data tables in memory as dictionaries keyed by numeric id or string code, and
 * turns their raw key fields into object references. The constructor starts every keyed table
 * empty and leaves the six single-object settings fields null. OnDataLoaded copies each emotion
 * part into the cloth-part table. CreateNavigationLinks_ then looks up every foreign-key field in
 * its target table. On a match it sets a reference on the referencing row and adds that row to a
 * back-collection on the target. The cloth-part blocks of the linking pass see emotion parts only
 * if the merge ran before it, so that order decides whether emotion parts get cloth and
 * skeleton-slot links.
 */
namespace Zallanex.DataLayer.GeneratedAmf
{
    using System.Diagnostics;
    using TalriTec.FancyAmf;
    using TalriTec.Infrastructure;
    using Ninject;
    using System.Collections.Generic;
    
    /// <summary>
    /// Derives from SwiftAmfContext, which receives the config and asset manager and declares the
    /// two hooks overridden below. Apart from the merge, this class never adds rows to its tables.
    /// It only reads them and writes references between rows, so the tables must already be filled
    /// by other code when those hooks run.
    /// </summary>
    public class ZallanexAmfTestDataContext : SwiftAmfContext
	{
		/// <summary>
		/// Int-keyed tables are looked up through numeric id fields and string-keyed tables through
		/// code fields. Only the string lookups need a null check first, because Dictionary rejects
		/// a null key by throwing.
		/// </summary>
		public Dictionary<int, Achievements> achievements;
		public Dictionary<int, ActorEmotes> actorEmotes;
		public Dictionary<int, ActorEmoteTypes> actorEmoteTypes;
		public Dictionary<int, Actors> actors;
		/// <summary>
		/// A string-keyed table. Any row reached through it has to be found by exact code, since
		/// Dictionary uses default string equality, which is case-sensitive.
		/// </summary>
		public Dictionary<string, Attrs> attrs;
		public Dictionary<int, AudioTypes> audioTypes;
		public Dictionary<int, Buffs> buffs;
		public Dictionary<string, BuffTypes> buffTypes;
		public Dictionary<int, BundleTypes> bundleTypes;
		public Dictionary<int, CheerleaderSettings> cheerleaderSettings;
		/// <summary>
		/// This and the other single objects (telbezoVideo, enums, gameSettings, productionToolsDB,
		/// settings) are not created by the constructor. They stay null until something assigns
		/// them.
		/// </summary>
		public ClientSettings clientSettings;
		public Dictionary<string, ClientSteps> clientSteps;
		public Dictionary<int, Clothes> clothes;
		/// <summary>
		/// Once OnDataLoaded has run, this table holds its own rows plus every emotion part, each
		/// filed under the emotion part's id field.
		/// </summary>
		public Dictionary<int, ClothParts> clothParts;
		public Dictionary<int, ClothSets> clothSets;
		public Dictionary<int, ClothTypes> clothTypes;
		public Dictionary<int, Colors> colors;
		public Dictionary<int, Comics> comics;
		public Dictionary<int, ComicStrip> comicStrip;
		public Dictionary<int, Contacts> contacts;
		public Dictionary<int, ContextGroups> contextGroups;
		public Dictionary<int, ContextResolutions> contextResolutions;
		public Dictionary<int, Contexts> contexts;
		public Dictionary<int, Coubs> coubs;
		public Dictionary<int, CoubTypes> coubTypes;
		/// <summary>
		/// An int-keyed table, created empty like the rest, so code that enumerates it before
		/// loading sees no rows rather than a null.
		/// </summary>
		public Dictionary<int, TelbezoScheduler> telbezoScheduler;
		public TelbezoVideo telbezoVideo;
		public Dictionary<int, DialogAnswers> dialogAnswers;
		public Dictionary<int, DialogNpcPhrases> dialogNpcPhrases;
		public Dictionary<int, Dialogs> dialogs;
		public Dictionary<int, DialogTemplates> dialogTemplates;
		public Dictionary<int, DialogTemplatesTypes> dialogTemplatesTypes;
		/// <summary>
		/// The rows of this table are also copied into clothParts by MergeClothParts_, so after the
		/// merge each one is reachable from two tables.
		/// </summary>
		public Dictionary<int, EmotionParts> emotionParts;
		public Enums enums;
		public Dictionary<int, EventGroups> eventGroups;
		public Dictionary<int, Events> events;
		public Dictionary<int, FarmTypes> farmTypes;
		public Dictionary<int, Farms> farms;
		public GameSettings gameSettings;
		public Dictionary<int, GoalkeeperSettings> goalkeeperSettings;
		public Dictionary<string, GuiIconGroups> guiIconGroups;
		public Dictionary<int, GuiIconSets> guiIconSets;
		public Dictionary<int, GuiIcons> guiIcons;
		public Dictionary<int, Heroes> heroes;
		public Dictionary<int, Hints> hints;
		public Dictionary<string, HockeySituations> hockeySituations;
		public Dictionary<int, HockeyTeams> hockeyTeams;
		public Dictionary<int, HockeyVideos> hockeyVideos;
		public Dictionary<int, Impacts> impacts;
		public Dictionary<string, ItemTypes> itemTypes;
		public Dictionary<int, Items> items;
		public Dictionary<int, JailTerms> jailTerms;
		public Dictionary<int, Langs> langs;
		public Dictionary<int, Locations> locations;
		public Dictionary<int, Maps> maps;
		public Dictionary<int, MatchTemplates> matchTemplates;
		public Dictionary<string, MetricTypes> metricTypes;
		public Dictionary<string, MinigameTypes> minigameTypes;
		public Dictionary<int, Minigames> minigames;
		public Dictionary<int, MoneyTypes> moneyTypes;
		public Dictionary<int, Npcs> npcs;
		public Dictionary<string, PaymentPositions> paymentPositions;
		public Dictionary<int, PhoneApps> phoneApps;
		public Dictionary<int, Platforms> platforms;
		public Dictionary<int, PremiumContent> premiumContent;
		public ProductionToolsDB productionToolsDB;
		public Dictionary<string, PushNotifications> pushNotifications;
		public Dictionary<int, QuestGroups> questGroups;
		public Dictionary<int, Quests> quests;
		public Dictionary<int, Quizzes> quizzes;
		public Dictionary<int, RoomTileImages> roomTileImages;
		public Dictionary<int, RoomTiles> roomTiles;
		public Dictionary<int, RoomVisuals> roomVisuals;
		public Dictionary<int, Rooms> rooms;
		public Dictionary<string, ServerPools> serverPools;
		public Dictionary<int, ServerRateLimits> serverRateLimits;
		public Dictionary<string, ServerSteps> serverSteps;
		public Settings settings;
		public Dictionary<int, Sexes> sexes;
		public Dictionary<string, Shops> shops;
		public Dictionary<int, SkeletonSlots> skeletonSlots;
		public Dictionary<int, SkeletonTypes> skeletonTypes;
		public Dictionary<int, Skeletons> skeletons;
		public Dictionary<string, Sounds> sounds;
		public Dictionary<int, StarLevels> starLevels;
		public Dictionary<int, StarTypes> starTypes;
		public Dictionary<string, StatGroups> statGroups;
		public Dictionary<int, StatIcons> statIcons;
		public Dictionary<int, StatLevels> statLevels;
		public Dictionary<string, Stats> stats;
		public Dictionary<int, Steps> steps;
		public Dictionary<string, StringLiterals> stringLiterals;
		public Dictionary<int, TalkTypes> talkTypes;
		public Dictionary<int, TranslationContexts> translationContexts;
		public Dictionary<int, UserAccess> userAccess;
		public Dictionary<int, VideoTypes> videoTypes;
		public Dictionary<int, VisualAssets> visualAssets;
		public Dictionary<int, WorkRewardType> workRewardType;
		public Dictionary<int, WorkStages> workStages;
		public Dictionary<int, WorkTypes> workTypes;
		public Dictionary<int, Works> works;
		
		/// <summary>
		/// Marks this as the constructor Ninject uses, so the container supplies the IConfig and
		/// IAssetManager that are passed straight on to the base class.
		/// </summary>
		[InjectAttribute]
		public ZallanexAmfTestDataContext(IConfig config, IAssetManager assetManager) : base(config, assetManager)
		{
			// Every keyed table is created empty, so linking blocks that walk or search a table
			// with no rows do nothing instead of throwing NullReferenceException. The six
			// single-object fields are left out of this list on purpose of the pattern: no
			// dictionary suits them.
			achievements = new Dictionary<int, Achievements>();
			actorEmotes = new Dictionary<int, ActorEmotes>();
			actorEmoteTypes = new Dictionary<int, ActorEmoteTypes>();
			actors = new Dictionary<int, Actors>();
			attrs = new Dictionary<string, Attrs>();
			audioTypes = new Dictionary<int, AudioTypes>();
			buffs = new Dictionary<int, Buffs>();
			buffTypes = new Dictionary<string, BuffTypes>();
			bundleTypes = new Dictionary<int, BundleTypes>();
			cheerleaderSettings = new Dictionary<int, CheerleaderSettings>();
			clientSteps = new Dictionary<string, ClientSteps>();
			clothes = new Dictionary<int, Clothes>();
			clothParts = new Dictionary<int, ClothParts>();
			clothSets = new Dictionary<int, ClothSets>();
			clothTypes = new Dictionary<int, ClothTypes>();
			colors = new Dictionary<int, Colors>();
			comics = new Dictionary<int, Comics>();
			comicStrip = new Dictionary<int, ComicStrip>();
			contacts = new Dictionary<int, Contacts>();
			contextGroups = new Dictionary<int, ContextGroups>();
			contextResolutions = new Dictionary<int, ContextResolutions>();
			contexts = new Dictionary<int, Contexts>();
			coubs = new Dictionary<int, Coubs>();
			coubTypes = new Dictionary<int, CoubTypes>();
			telbezoScheduler = new Dictionary<int, TelbezoScheduler>();
			dialogAnswers = new Dictionary<int, DialogAnswers>();
			dialogNpcPhrases = new Dictionary<int, DialogNpcPhrases>();
			dialogs = new Dictionary<int, Dialogs>();
			dialogTemplates = new Dictionary<int, DialogTemplates>();
			dialogTemplatesTypes = new Dictionary<int, DialogTemplatesTypes>();
			emotionParts = new Dictionary<int, EmotionParts>();
			eventGroups = new Dictionary<int, EventGroups>();
			events = new Dictionary<int, Events>();
			farmTypes = new Dictionary<int, FarmTypes>();
			farms = new Dictionary<int, Farms>();
			goalkeeperSettings = new Dictionary<int, GoalkeeperSettings>();
			guiIconGroups = new Dictionary<string, GuiIconGroups>();
			guiIconSets = new Dictionary<int, GuiIconSets>();
			guiIcons = new Dictionary<int, GuiIcons>();
			heroes = new Dictionary<int, Heroes>();
			hints = new Dictionary<int, Hints>();
			hockeySituations = new Dictionary<string, HockeySituations>();
			hockeyTeams = new Dictionary<int, HockeyTeams>();
			hockeyVideos = new Dictionary<int, HockeyVideos>();
			impacts = new Dictionary<int, Impacts>();
			itemTypes = new Dictionary<string, ItemTypes>();
			items = new Dictionary<int, Items>();
			jailTerms = new Dictionary<int, JailTerms>();
			langs = new Dictionary<int, Langs>();
			locations = new Dictionary<int, Locations>();
			maps = new Dictionary<int, Maps>();
			matchTemplates = new Dictionary<int, MatchTemplates>();
			metricTypes = new Dictionary<string, MetricTypes>();
			minigameTypes = new Dictionary<string, MinigameTypes>();
			minigames = new Dictionary<int, Minigames>();
			moneyTypes = new Dictionary<int, MoneyTypes>();
			npcs = new Dictionary<int, Npcs>();
			paymentPositions = new Dictionary<string, PaymentPositions>();
			phoneApps = new Dictionary<int, PhoneApps>();
			platforms = new Dictionary<int, Platforms>();
			premiumContent = new Dictionary<int, PremiumContent>();
			pushNotifications = new Dictionary<string, PushNotifications>();
			questGroups = new Dictionary<int, QuestGroups>();
			quests = new Dictionary<int, Quests>();
			quizzes = new Dictionary<int, Quizzes>();
			roomTileImages = new Dictionary<int, RoomTileImages>();
			roomTiles = new Dictionary<int, RoomTiles>();
			roomVisuals = new Dictionary<int, RoomVisuals>();
			rooms = new Dictionary<int, Rooms>();
			serverPools = new Dictionary<string, ServerPools>();
			serverRateLimits = new Dictionary<int, ServerRateLimits>();
			serverSteps = new Dictionary<string, ServerSteps>();
			sexes = new Dictionary<int, Sexes>();
			shops = new Dictionary<string, Shops>();
			skeletonSlots = new Dictionary<int, SkeletonSlots>();
			skeletonTypes = new Dictionary<int, SkeletonTypes>();
			skeletons = new Dictionary<int, Skeletons>();
			sounds = new Dictionary<string, Sounds>();
			starLevels = new Dictionary<int, StarLevels>();
			starTypes = new Dictionary<int, StarTypes>();
			statGroups = new Dictionary<string, StatGroups>();
			statIcons = new Dictionary<int, StatIcons>();
			statLevels = new Dictionary<int, StatLevels>();
			stats = new Dictionary<string, Stats>();
			steps = new Dictionary<int, Steps>();
			stringLiterals = new Dictionary<string, StringLiterals>();
			talkTypes = new Dictionary<int, TalkTypes>();
			translationContexts = new Dictionary<int, TranslationContexts>();
			userAccess = new Dictionary<int, UserAccess>();
			videoTypes = new Dictionary<int, VideoTypes>();
			visualAssets = new Dictionary<int, VisualAssets>();
			workRewardType = new Dictionary<int, WorkRewardType>();
			workStages = new Dictionary<int, WorkStages>();
			workTypes = new Dictionary<int, WorkTypes>();
			works = new Dictionary<int, Works>();
		}
		
		/// <summary>
		/// Overrides a base hook with the merge as its only step. Emotion parts therefore appear in
		/// clothParts only once the base class has invoked this hook.
		/// </summary>
		protected override void OnDataLoaded()
		{
			MergeClothParts_();
		}
		
		/// <summary>
		/// Adds each emotion part to clothParts under obj.Value.id, not under obj.Key in
		/// emotionParts, so the two can differ. Dictionary.Add throws ArgumentException when that
		/// id is already present. An id shared with a real cloth part, or a second call of this
		/// method, stops the merge partway, and the parts added before the clash stay in the table.
		/// The value goes into a ClothParts table, so EmotionParts has to convert implicitly to
		/// ClothParts.
		/// </summary>
		void MergeClothParts_()
		{
			foreach(KeyValuePair<int, EmotionParts> obj in emotionParts)
			{
				this.clothParts.Add(obj.Value.id, obj.Value);
			}
		}
		
		/// <summary>
		/// Every block follows one pattern. It walks a child table and looks up one key field of
		/// each child in a parent table. On a hit it sets the child's navigation property, creates
		/// the parent's HashSet if it is null, adds the child to it and counts the link. Misses are
		/// skipped silently, so a navigation property can stay null and a parent's set can stay
		/// null. No block reads a navigation property, so the blocks are independent of each other
		/// and their order does not change the final graph.
		/// </summary>
		protected override void CreateNavigationLinks_()
		{
			// Counts links made, not rows. For example, a cloth set whose eight cloth slots all
			// resolve adds 8 on its own.
			int linkCount = 0;
			// Times only this linking pass, for the log line at the end of the method.
			Stopwatch stopwatch = Stopwatch.StartNew();
			// Accessory slot of each cloth set. Example: if three sets have accessoryId 7 and
			// clothes has key 7, each set's Accessory becomes that cloth, its ClothSetsAccessory
			// set ends up holding the three sets, and linkCount grows by 3.
			foreach(ClothSets clothSets_ in clothSets.Values)
			{
				if (this.clothes.ContainsKey(clothSets_.accessoryId))
				{
					Clothes cl_ = this.clothes[clothSets_.accessoryId];
					clothSets_.Accessory = cl_;
					// The set is created lazily, on the first matching child. A cloth that no set
					// uses as an accessory keeps a null ClothSetsAccessory rather than an empty
					// set.
					if (cl_.ClothSetsAccessory == null)
					{
						cl_.ClothSetsAccessory = new HashSet<ClothSets>();
					}
					// Sets are created only when null, so running the pass again adds to the
					// existing sets and reassigns properties instead of rebuilding them. Rows
					// linked by an earlier run are not removed.
					cl_.ClothSetsAccessory.Add(clothSets_);
					linkCount++;
				}
			}
			// An actor can have many emotes, and each emote that resolves here is also reachable
			// from the actor through ActorEmotesActor.
			foreach(ActorEmotes actorEmotes_ in actorEmotes.Values)
			{
				if (this.actors.ContainsKey(actorEmotes_.actorId))
				{
					Actors act_ = this.actors[actorEmotes_.actorId];
					actorEmotes_.Actor = act_;
					if (act_.ActorEmotesActor == null)
					{
						act_.ActorEmotesActor = new HashSet<ActorEmotes>();
					}
					act_.ActorEmotesActor.Add(actorEmotes_);
					linkCount++;
				}
			}
			// An npc whose actorId matches no actor keeps whatever Actor value it already had, and
			// nothing is counted for it.
			foreach(Npcs npcs_ in npcs.Values)
			{
				if (this.actors.ContainsKey(npcs_.actorId))
				{
					Actors act_ = this.actors[npcs_.actorId];
					npcs_.Actor = act_;
					if (act_.NpcsActor == null)
					{
						act_.NpcsActor = new HashSet<Npcs>();
					}
					act_.NpcsActor.Add(npcs_);
					linkCount++;
				}
			}
			// Phrases link to their speaking actor here, and to their dialog and emote type in
			// later blocks. Each of the three links is resolved and counted on its own, so a
			// phrase can have some links and lack others.
			foreach(DialogNpcPhrases dialogNpcPhrases_ in dialogNpcPhrases.Values)
			{
				if (this.actors.ContainsKey(dialogNpcPhrases_.actorId))
				{
					Actors act_ = this.actors[dialogNpcPhrases_.actorId];
					dialogNpcPhrases_.Actor = act_;
					if (act_.DialogNpcPhrasesActor == null)
					{
						act_.DialogNpcPhrasesActor = new HashSet<DialogNpcPhrases>();
					}
					act_.DialogNpcPhrasesActor.Add(dialogNpcPhrases_);
					linkCount++;
				}
			}
			// Actors point to a room through actorRoomId. This fills the room's ActorsActorRoom
			// set, which is separate from the NpcsRoom set filled later from npcs.
			foreach(Actors actors_ in actors.Values)
			{
				if (this.rooms.ContainsKey(actors_.actorRoomId))
				{
					Rooms rm_ = this.rooms[actors_.actorRoomId];
					actors_.ActorRoom = rm_;
					if (rm_.ActorsActorRoom == null)
					{
						rm_.ActorsActorRoom = new HashSet<Actors>();
					}
					rm_.ActorsActorRoom.Add(actors_);
					linkCount++;
				}
			}
			// Contexts carry six int keys (audio type, bundle type, group, resolution, translation
			// context, video type), and each is resolved in its own block. This block handles the
			// audio type.
			foreach(Contexts contexts_ in contexts.Values)
			{
				if (this.audioTypes.ContainsKey(contexts_.audioType))
				{
					AudioTypes aud_ = this.audioTypes[contexts_.audioType];
					contexts_.AudioType = aud_;
					if (aud_.ContextsAudioType == null)
					{
						aud_.ContextsAudioType = new HashSet<Contexts>();
					}
					aud_.ContextsAudioType.Add(contexts_);
					linkCount++;
				}
			}
			// Actors hold two skeleton keys, back view here and front view later. The two fill
			// separate sets, so a skeleton used for both views lists the same actor in both sets.
			foreach(Actors actors_ in actors.Values)
			{
				if (this.skeletons.ContainsKey(actors_.backView))
				{
					Skeletons sks_ = this.skeletons[actors_.backView];
					actors_.BackView = sks_;
					if (sks_.ActorsBackView == null)
					{
						sks_.ActorsBackView = new HashSet<Actors>();
					}
					sks_.ActorsBackView.Add(actors_);
					linkCount++;
				}
			}
			// The boots slot uses the same lookup as the accessory slot but fills ClothSetsBoots.
			// A cloth used in two slots of one set therefore appears in two different sets on that
			// cloth.
			foreach(ClothSets clothSets_ in clothSets.Values)
			{
				if (this.clothes.ContainsKey(clothSets_.bootsId))
				{
					Clothes cl_ = this.clothes[clothSets_.bootsId];
					clothSets_.Boots = cl_;
					if (cl_.ClothSetsBoots == null)
					{
						cl_.ClothSetsBoots = new HashSet<ClothSets>();
					}
					cl_.ClothSetsBoots.Add(clothSets_);
					linkCount++;
				}
			}
			// Items resolve a buff by numeric id. An item with no matching buff keeps its current
			// Buff and adds nothing to the count.
			foreach(Items items_ in items.Values)
			{
				if (this.buffs.ContainsKey(items_.buffId))
				{
					Buffs bf_ = this.buffs[items_.buffId];
					items_.Buff = bf_;
					if (bf_.ItemsBuff == null)
					{
						bf_.ItemsBuff = new HashSet<Items>();
					}
					bf_.ItemsBuff.Add(items_);
					linkCount++;
				}
			}
			// buffTypeId is a string key, so it is checked for null first. Dictionary.ContainsKey
			// throws ArgumentNullException on a null key, and that exception would end the whole
			// pass.
			foreach(Buffs buffs_ in buffs.Values)
			{
				if ((buffs_.buffTypeId != null) && (this.buffTypes.ContainsKey(buffs_.buffTypeId)))
				{
					BuffTypes bf_ = this.buffTypes[buffs_.buffTypeId];
					buffs_.BuffType = bf_;
					if (bf_.BuffsBuffType == null)
					{
						bf_.BuffsBuffType = new HashSet<Buffs>();
					}
					bf_.BuffsBuffType.Add(buffs_);
					linkCount++;
				}
			}
			// Second of the six context keys. Bundle type fills ContextsBundleType, independently
			// of whether the audio type resolved.
			foreach(Contexts contexts_ in contexts.Values)
			{
				if (this.bundleTypes.ContainsKey(contexts_.bundleType))
				{
					BundleTypes bnd_ = this.bundleTypes[contexts_.bundleType];
					contexts_.BundleType = bnd_;
					if (bnd_.ContextsBundleType == null)
					{
						bnd_.ContextsBundleType = new HashSet<Contexts>();
					}
					bnd_.ContextsBundleType.Add(contexts_);
					linkCount++;
				}
			}
			// Match templates resolve three keys: cheerleader settings here, then goalkeeper
			// settings and opponent team in later blocks, each into a different target table.
			foreach(MatchTemplates matchTemplates_ in matchTemplates.Values)
			{
				if (this.cheerleaderSettings.ContainsKey(matchTemplates_.cheerleaderSettings))
				{
					CheerleaderSettings ch_ = this.cheerleaderSettings[matchTemplates_.cheerleaderSettings];
					matchTemplates_.CheerleaderSettings = ch_;
					if (ch_.MatchTemplatesCheerleaderSettings == null)
					{
						ch_.MatchTemplatesCheerleaderSettings = new HashSet<MatchTemplates>();
					}
					ch_.MatchTemplatesCheerleaderSettings.Add(matchTemplates_);
					linkCount++;
				}
			}
			// Walks clothParts, which includes the merged emotion parts only if OnDataLoaded
			// already ran. Any part whose clothId matches then joins that cloth's ClothPartsCloth
			// set.
			foreach(ClothParts clothParts_ in clothParts.Values)
			{
				if (this.clothes.ContainsKey(clothParts_.clothId))
				{
					Clothes cl_ = this.clothes[clothParts_.clothId];
					clothParts_.Cloth = cl_;
					if (cl_.ClothPartsCloth == null)
					{
						cl_.ClothPartsCloth = new HashSet<ClothParts>();
					}
					cl_.ClothPartsCloth.Add(clothParts_);
					linkCount++;
				}
			}
			// Gives each actor its outfit. Many actors can share one cloth set, and all of them
			// are collected in the set's ActorsClothSet.
			foreach(Actors actors_ in actors.Values)
			{
				if (this.clothSets.ContainsKey(actors_.clothSetId))
				{
					ClothSets cl_ = this.clothSets[actors_.clothSetId];
					actors_.ClothSet = cl_;
					if (cl_.ActorsClothSet == null)
					{
						cl_.ActorsClothSet = new HashSet<Actors>();
					}
					cl_.ActorsClothSet.Add(actors_);
					linkCount++;
				}
			}
			// Groups clothes by type. After this block each cloth type's ClothesClothType holds
			// every cloth whose clothTypeId matched it.
			foreach(Clothes clothes_ in clothes.Values)
			{
				if (this.clothTypes.ContainsKey(clothes_.clothTypeId))
				{
					ClothTypes cth_ = this.clothTypes[clothes_.clothTypeId];
					clothes_.ClothType = cth_;
					if (cth_.ClothesClothType == null)
					{
						cth_.ClothesClothType = new HashSet<Clothes>();
					}
					cth_.ClothesClothType.Add(clothes_);
					linkCount++;
				}
			}
			// Strips point to their comic, so a comic's ComicStripComics collects its strips. The
			// HashSet gives them no particular order.
			foreach(ComicStrip comicStrip_ in comicStrip.Values)
			{
				if (this.comics.ContainsKey(comicStrip_.comicsId))
				{
					Comics com_ = this.comics[comicStrip_.comicsId];
					comicStrip_.Comics = com_;
					if (com_.ComicStripComics == null)
					{
						com_.ComicStripComics = new HashSet<ComicStrip>();
					}
					com_.ComicStripComics.Add(comicStrip_);
					linkCount++;
				}
			}
			// Hockey videos link to a coub here and to a situation code in a later block. A video
			// can resolve one without the other.
			foreach(HockeyVideos hockeyVideos_ in hockeyVideos.Values)
			{
				if (this.coubs.ContainsKey(hockeyVideos_.coubId))
				{
					Coubs cb_ = this.coubs[hockeyVideos_.coubId];
					hockeyVideos_.Coub = cb_;
					if (cb_.HockeyVideosCoub == null)
					{
						cb_.HockeyVideosCoub = new HashSet<HockeyVideos>();
					}
					cb_.HockeyVideosCoub.Add(hockeyVideos_);
					linkCount++;
				}
			}
			// Together with the previous block this gives a video-to-coub-to-type chain. Neither
			// block depends on the other, because each one only sets its own property.
			foreach(Coubs coubs_ in coubs.Values)
			{
				if (this.coubTypes.ContainsKey(coubs_.coubTypeId))
				{
					CoubTypes ct_ = this.coubTypes[coubs_.coubTypeId];
					coubs_.CoubType = ct_;
					if (ct_.CoubsCoubType == null)
					{
						ct_.CoubsCoubType = new HashSet<Coubs>();
					}
					ct_.CoubsCoubType.Add(coubs_);
					linkCount++;
				}
			}
			// Items and premium content both name a currency stat by string code, checked for null
			// first. They fill different sets on Stats: ItemsCurrency here and
			// PremiumContentCurrency next.
			foreach(Items items_ in items.Values)
			{
				if ((items_.currency != null) && (this.stats.ContainsKey(items_.currency)))
				{
					Stats sts_ = this.stats[items_.currency];
					items_.Currency = sts_;
					if (sts_.ItemsCurrency == null)
					{
						sts_.ItemsCurrency = new HashSet<Items>();
					}
					sts_.ItemsCurrency.Add(items_);
					linkCount++;
				}
			}
			// Same null guard as the items block. A premium-content row with a null currency is
			// skipped before the lookup that would throw.
			foreach(PremiumContent premiumContent_ in premiumContent.Values)
			{
				if ((premiumContent_.currency != null) && (this.stats.ContainsKey(premiumContent_.currency)))
				{
					Stats sts_ = this.stats[premiumContent_.currency];
					premiumContent_.Currency = sts_;
					if (sts_.PremiumContentCurrency == null)
					{
						sts_.PremiumContentCurrency = new HashSet<PremiumContent>();
					}
					sts_.PremiumContentCurrency.Add(premiumContent_);
					linkCount++;
				}
			}
			// The phrase's dialog key is an int into dialogs. Each dialog collects its npc phrases
			// in DialogNpcPhrasesDialog.
			foreach(DialogNpcPhrases dialogNpcPhrases_ in dialogNpcPhrases.Values)
			{
				if (this.dialogs.ContainsKey(dialogNpcPhrases_.dialog))
				{
					Dialogs dl_ = this.dialogs[dialogNpcPhrases_.dialog];
					dialogNpcPhrases_.Dialog = dl_;
					if (dl_.DialogNpcPhrasesDialog == null)
					{
						dl_.DialogNpcPhrasesDialog = new HashSet<DialogNpcPhrases>();
					}
					dl_.DialogNpcPhrasesDialog.Add(dialogNpcPhrases_);
					linkCount++;
				}
			}
			// StatIcons carries six int keys into guiIcons (dialog, gui, minigame large, minigame
			// small, shop and world icon). Each key fills its own set on GuiIcons, and this block
			// handles the dialog icon.
			foreach(StatIcons statIcons_ in statIcons.Values)
			{
				if (this.guiIcons.ContainsKey(statIcons_.dialogIconId))
				{
					GuiIcons gd_ = this.guiIcons[statIcons_.dialogIconId];
					statIcons_.DialogIcon = gd_;
					if (gd_.StatIconsDialogIcon == null)
					{
						gd_.StatIconsDialogIcon = new HashSet<StatIcons>();
					}
					gd_.StatIconsDialogIcon.Add(statIcons_);
					linkCount++;
				}
			}
			// Each answer attaches to the npc phrase it replies to, so a phrase's
			// DialogAnswersDialogPhrase holds all of its answers.
			foreach(DialogAnswers dialogAnswers_ in dialogAnswers.Values)
			{
				if (this.dialogNpcPhrases.ContainsKey(dialogAnswers_.dialogPhrase))
				{
					DialogNpcPhrases phr_ = this.dialogNpcPhrases[dialogAnswers_.dialogPhrase];
					dialogAnswers_.DialogPhrase = phr_;
					if (phr_.DialogAnswersDialogPhrase == null)
					{
						phr_.DialogAnswersDialogPhrase = new HashSet<DialogAnswers>();
					}
					phr_.DialogAnswersDialogPhrase.Add(dialogAnswers_);
					linkCount++;
				}
			}
			// Minigames resolve two emote types, emoteFriend here and playerEmote later. They land
			// in the separate sets MinigamesEmoteFriend and MinigamesPlayerEmote.
			foreach(Minigames minigames_ in minigames.Values)
			{
				if (this.actorEmoteTypes.ContainsKey(minigames_.emoteFriend))
				{
					ActorEmoteTypes emo_ = this.actorEmoteTypes[minigames_.emoteFriend];
					minigames_.EmoteFriend = emo_;
					if (emo_.MinigamesEmoteFriend == null)
					{
						emo_.MinigamesEmoteFriend = new HashSet<Minigames>();
					}
					emo_.MinigamesEmoteFriend.Add(minigames_);
					linkCount++;
				}
			}
			// emoteTypeCode is used here as an int key, so unlike the string-keyed lookups it
			// needs no null guard. Dialog answers and npc phrases repeat the same lookup in the
			// next two blocks.
			foreach(ActorEmotes actorEmotes_ in actorEmotes.Values)
			{
				if (this.actorEmoteTypes.ContainsKey(actorEmotes_.emoteTypeCode))
				{
					ActorEmoteTypes sts_ = this.actorEmoteTypes[actorEmotes_.emoteTypeCode];
					actorEmotes_.EmoteType = sts_;
					if (sts_.ActorEmotesEmoteType == null)
					{
						sts_.ActorEmotesEmoteType = new HashSet<ActorEmotes>();
					}
					sts_.ActorEmotesEmoteType.Add(actorEmotes_);
					linkCount++;
				}
			}
			// Second of the three emoteTypeCode users. It fills DialogAnswersEmoteType on the
			// emote type.
			foreach(DialogAnswers dialogAnswers_ in dialogAnswers.Values)
			{
				if (this.actorEmoteTypes.ContainsKey(dialogAnswers_.emoteTypeCode))
				{
					ActorEmoteTypes sts_ = this.actorEmoteTypes[dialogAnswers_.emoteTypeCode];
					dialogAnswers_.EmoteType = sts_;
					if (sts_.DialogAnswersEmoteType == null)
					{
						sts_.DialogAnswersEmoteType = new HashSet<DialogAnswers>();
					}
					sts_.DialogAnswersEmoteType.Add(dialogAnswers_);
					linkCount++;
				}
			}
			// Third of the three. It fills DialogNpcPhrasesEmoteType, so one emote type can list
			// actor emotes, answers and phrases in three separate sets.
			foreach(DialogNpcPhrases dialogNpcPhrases_ in dialogNpcPhrases.Values)
			{
				if (this.actorEmoteTypes.ContainsKey(dialogNpcPhrases_.emoteTypeCode))
				{
					ActorEmoteTypes sts_ = this.actorEmoteTypes[dialogNpcPhrases_.emoteTypeCode];
					dialogNpcPhrases_.EmoteType = sts_;
					if (sts_.DialogNpcPhrasesEmoteType == null)
					{
						sts_.DialogNpcPhrasesEmoteType = new HashSet<DialogNpcPhrases>();
					}
					sts_.DialogNpcPhrasesEmoteType.Add(dialogNpcPhrases_);
					linkCount++;
				}
			}
			// Walks emotionParts itself, not clothParts, so every emotion part gets its Emotion
			// link whether or not the merge has run.
			foreach(EmotionParts emotionParts_ in emotionParts.Values)
			{
				if (this.actorEmotes.ContainsKey(emotionParts_.emotionId))
				{
					ActorEmotes act_ = this.actorEmotes[emotionParts_.emotionId];
					emotionParts_.Emotion = act_;
					if (act_.EmotionPartsEmotion == null)
					{
						act_.EmotionPartsEmotion = new HashSet<EmotionParts>();
					}
					act_.EmotionPartsEmotion.Add(emotionParts_);
					linkCount++;
				}
			}
			// The enter-price stat is a string code, so a location with a null code is skipped
			// before the lookup.
			foreach(Locations locations_ in locations.Values)
			{
				if ((locations_.enterPriceStatId != null) && (this.stats.ContainsKey(locations_.enterPriceStatId)))
				{
					Stats sts_ = this.stats[locations_.enterPriceStatId];
					locations_.EnterPriceStat = sts_;
					if (sts_.LocationsEnterPriceStat == null)
					{
						sts_.LocationsEnterPriceStat = new HashSet<Locations>();
					}
					sts_.LocationsEnterPriceStat.Add(locations_);
					linkCount++;
				}
			}
			// Events join their group through an int key. The group's EventsEventGroup collects
			// every event that matched.
			foreach(Events events_ in events.Values)
			{
				if (this.eventGroups.ContainsKey(events_.eventGroupId))
				{
					EventGroups ev_ = this.eventGroups[events_.eventGroupId];
					events_.EventGroup = ev_;
					if (ev_.EventsEventGroup == null)
					{
						ev_.EventsEventGroup = new HashSet<Events>();
					}
					ev_.EventsEventGroup.Add(events_);
					linkCount++;
				}
			}
			// Reference inside one table: a language's fallback is another row of langs, and that
			// row collects the languages pointing to it. A row whose fallback equals its own key
			// links to itself and sits in its own LangsFallback. Cycles are stored as they are and
			// are not followed here.
			foreach(Langs langs_ in langs.Values)
			{
				if (this.langs.ContainsKey(langs_.fallback))
				{
					Langs lngs_ = this.langs[langs_.fallback];
					langs_.Fallback = lngs_;
					if (lngs_.LangsFallback == null)
					{
						lngs_.LangsFallback = new HashSet<Langs>();
					}
					lngs_.LangsFallback.Add(langs_);
					linkCount++;
				}
			}
			// Farms resolve a farm type here and a room visual in a later block, each through its
			// own int key.
			foreach(Farms farms_ in farms.Values)
			{
				if (this.farmTypes.ContainsKey(farms_.farmTypeId))
				{
					FarmTypes frm_ = this.farmTypes[farms_.farmTypeId];
					farms_.FarmType = frm_;
					if (frm_.FarmsFarmType == null)
					{
						frm_.FarmsFarmType = new HashSet<Farms>();
					}
					frm_.FarmsFarmType.Add(farms_);
					linkCount++;
				}
			}
			// The friend actor of a minigame fills MinigamesFriend, which is separate from the
			// other actor sets filled from npcs, emotes and phrases.
			foreach(Minigames minigames_ in minigames.Values)
			{
				if (this.actors.ContainsKey(minigames_.friend))
				{
					Actors act_ = this.actors[minigames_.friend];
					minigames_.Friend = act_;
					if (act_.MinigamesFriend == null)
					{
						act_.MinigamesFriend = new HashSet<Minigames>();
					}
					act_.MinigamesFriend.Add(minigames_);
					linkCount++;
				}
			}
			// Front-view counterpart of the back-view block. It fills ActorsFrontView on the
			// skeleton.
			foreach(Actors actors_ in actors.Values)
			{
				if (this.skeletons.ContainsKey(actors_.frontView))
				{
					Skeletons sks_ = this.skeletons[actors_.frontView];
					actors_.FrontView = sks_;
					if (sks_.ActorsFrontView == null)
					{
						sks_.ActorsFrontView = new HashSet<Actors>();
					}
					sks_.ActorsFrontView.Add(actors_);
					linkCount++;
				}
			}
			// Second of the three match-template keys. It fills MatchTemplatesGoalkeeperSettings
			// on the goalkeeper settings row.
			foreach(MatchTemplates matchTemplates_ in matchTemplates.Values)
			{
				if (this.goalkeeperSettings.ContainsKey(matchTemplates_.goalkeeperSettings))
				{
					GoalkeeperSettings gl_ = this.goalkeeperSettings[matchTemplates_.goalkeeperSettings];
					matchTemplates_.GoalkeeperSettings = gl_;
					if (gl_.MatchTemplatesGoalkeeperSettings == null)
					{
						gl_.MatchTemplatesGoalkeeperSettings = new HashSet<MatchTemplates>();
					}
					gl_.MatchTemplatesGoalkeeperSettings.Add(matchTemplates_);
					linkCount++;
				}
			}
			// Third context key. The int group field resolves to a ContextGroups row, which
			// collects its contexts in ContextsGroup.
			foreach(Contexts contexts_ in contexts.Values)
			{
				if (this.contextGroups.ContainsKey(contexts_.group))
				{
					ContextGroups ctx_ = this.contextGroups[contexts_.group];
					contexts_.Group = ctx_;
					if (ctx_.ContextsGroup == null)
					{
						ctx_.ContextsGroup = new HashSet<Contexts>();
					}
					ctx_.ContextsGroup.Add(contexts_);
					linkCount++;
				}
			}
			// Quests resolve four keys: group here, then icon, init sound, next quest and npc in
			// later blocks, each handled separately.
			foreach(Quests quests_ in quests.Values)
			{
				if (this.questGroups.ContainsKey(quests_.group))
				{
					QuestGroups qst_ = this.questGroups[quests_.group];
					quests_.Group = qst_;
					if (qst_.QuestsGroup == null)
					{
						qst_.QuestsGroup = new HashSet<Quests>();
					}
					qst_.QuestsGroup.Add(quests_);
					linkCount++;
				}
			}
			// Second of the six StatIcons keys into guiIcons. It fills StatIconsGuiIcon.
			foreach(StatIcons statIcons_ in statIcons.Values)
			{
				if (this.guiIcons.ContainsKey(statIcons_.guiIconId))
				{
					GuiIcons gd_ = this.guiIcons[statIcons_.guiIconId];
					statIcons_.GuiIcon = gd_;
					if (gd_.StatIconsGuiIcon == null)
					{
						gd_.StatIconsGuiIcon = new HashSet<StatIcons>();
					}
					gd_.StatIconsGuiIcon.Add(statIcons_);
					linkCount++;
				}
			}
			// Haircut slot of the cloth set. It fills ClothSetsHaircut on the cloth.
			foreach(ClothSets clothSets_ in clothSets.Values)
			{
				if (this.clothes.ContainsKey(clothSets_.haircutId))
				{
					Clothes cl_ = this.clothes[clothSets_.haircutId];
					clothSets_.Haircut = cl_;
					if (cl_.ClothSetsHaircut == null)
					{
						cl_.ClothSetsHaircut = new HashSet<ClothSets>();
					}
					cl_.ClothSetsHaircut.Add(clothSets_);
					linkCount++;
				}
			}
			// Head slot. It fills ClothSetsHead on the cloth.
			foreach(ClothSets clothSets_ in clothSets.Values)
			{
				if (this.clothes.ContainsKey(clothSets_.headId))
				{
					Clothes cl_ = this.clothes[clothSets_.headId];
					clothSets_.Head = cl_;
					if (cl_.ClothSetsHead == null)
					{
						cl_.ClothSetsHead = new HashSet<ClothSets>();
					}
					cl_.ClothSetsHead.Add(clothSets_);
					linkCount++;
				}
			}
			// hockeySituationCode is a string key, so the null guard comes before the lookup. A
			// video with no situation keeps a null HockeySituation unless it was set before.
			foreach(HockeyVideos hockeyVideos_ in hockeyVideos.Values)
			{
				if ((hockeyVideos_.hockeySituationCode != null) && (this.hockeySituations.ContainsKey(hockeyVideos_.hockeySituationCode)))
				{
					HockeySituations hcy_ = this.hockeySituations[hockeyVideos_.hockeySituationCode];
					hockeyVideos_.HockeySituation = hcy_;
					if (hcy_.HockeyVideosHockeySituation == null)
					{
						hcy_.HockeyVideosHockeySituation = new HashSet<HockeyVideos>();
					}
					hcy_.HockeyVideosHockeySituation.Add(hockeyVideos_);
					linkCount++;
				}
			}
			// dialogAnswers, phoneApps, works and quests each hold an int icon key into guiIcons.
			// Each fills a set named after its own table, so the icon sets never mix row types.
			foreach(DialogAnswers dialogAnswers_ in dialogAnswers.Values)
			{
				if (this.guiIcons.ContainsKey(dialogAnswers_.icon))
				{
					GuiIcons gd_ = this.guiIcons[dialogAnswers_.icon];
					dialogAnswers_.Icon = gd_;
					if (gd_.DialogAnswersIcon == null)
					{
						gd_.DialogAnswersIcon = new HashSet<DialogAnswers>();
					}
					gd_.DialogAnswersIcon.Add(dialogAnswers_);
					linkCount++;
				}
			}
			// Phone apps resolve an icon here and a string sound key in a later block.
			foreach(PhoneApps phoneApps_ in phoneApps.Values)
			{
				if (this.guiIcons.ContainsKey(phoneApps_.icon))
				{
					GuiIcons gd_ = this.guiIcons[phoneApps_.icon];
					phoneApps_.Icon = gd_;
					if (gd_.PhoneAppsIcon == null)
					{
						gd_.PhoneAppsIcon = new HashSet<PhoneApps>();
					}
					gd_.PhoneAppsIcon.Add(phoneApps_);
					linkCount++;
				}
			}
			// Works resolve the most keys of any table here: icon, room visual, sound, done sound,
			// reward stat, reward type, stages and work type, each in its own block.
			foreach(Works works_ in works.Values)
			{
				if (this.guiIcons.ContainsKey(works_.icon))
				{
					GuiIcons gd_ = this.guiIcons[works_.icon];
					works_.Icon = gd_;
					if (gd_.WorksIcon == null)
					{
						gd_.WorksIcon = new HashSet<Works>();
					}
					gd_.WorksIcon.Add(works_);
					linkCount++;
				}
			}
			// Icons themselves belong to a group by string code. This is the only block where
			// guiIcons is the child table rather than the target.
			foreach(GuiIcons guiIcons_ in guiIcons.Values)
			{
				if ((guiIcons_.iconGroupCode != null) && (this.guiIconGroups.ContainsKey(guiIcons_.iconGroupCode)))
				{
					GuiIconGroups gdc_ = this.guiIconGroups[guiIcons_.iconGroupCode];
					guiIcons_.IconGroup = gdc_;
					if (gdc_.GuiIconsIconGroup == null)
					{
						gdc_.GuiIconsIconGroup = new HashSet<GuiIcons>();
					}
					gdc_.GuiIconsIconGroup.Add(guiIcons_);
					linkCount++;
				}
			}
			// Quest icon. It fills QuestsIcon on the GuiIcons row.
			foreach(Quests quests_ in quests.Values)
			{
				if (this.guiIcons.ContainsKey(quests_.iconId))
				{
					GuiIcons gd_ = this.guiIcons[quests_.iconId];
					quests_.Icon = gd_;
					if (gd_.QuestsIcon == null)
					{
						gd_.QuestsIcon = new HashSet<Quests>();
					}
					gd_.QuestsIcon.Add(quests_);
					linkCount++;
				}
			}
			// initSound is a string key into sounds, so a quest with a null initSound is skipped
			// before the lookup.
			foreach(Quests quests_ in quests.Values)
			{
				if ((quests_.initSound != null) && (this.sounds.ContainsKey(quests_.initSound)))
				{
					Sounds snd_ = this.sounds[quests_.initSound];
					quests_.InitSound = snd_;
					if (snd_.QuestsInitSound == null)
					{
						snd_.QuestsInitSound = new HashSet<Quests>();
					}
					snd_.QuestsInitSound.Add(quests_);
					linkCount++;
				}
			}
			// Clothes point to an item. An item used by several clothes lists all of them in
			// ClothesItem.
			foreach(Clothes clothes_ in clothes.Values)
			{
				if (this.items.ContainsKey(clothes_.item))
				{
					Items itm_ = this.items[clothes_.item];
					clothes_.Item = itm_;
					if (itm_.ClothesItem == null)
					{
						itm_.ClothesItem = new HashSet<Clothes>();
					}
					itm_.ClothesItem.Add(clothes_);
					linkCount++;
				}
			}
			// Money types name an item type by string code, and items do the same in the next
			// block. They fill MoneyTypesItemType and ItemsItemType on the item type.
			foreach(MoneyTypes moneyTypes_ in moneyTypes.Values)
			{
				if ((moneyTypes_.itemType != null) && (this.itemTypes.ContainsKey(moneyTypes_.itemType)))
				{
					ItemTypes itpr_ = this.itemTypes[moneyTypes_.itemType];
					moneyTypes_.ItemType = itpr_;
					if (itpr_.MoneyTypesItemType == null)
					{
						itpr_.MoneyTypesItemType = new HashSet<MoneyTypes>();
					}
					itpr_.MoneyTypesItemType.Add(moneyTypes_);
					linkCount++;
				}
			}
			// Same string-key null guard as the money-types block above.
			foreach(Items items_ in items.Values)
			{
				if ((items_.itemTypeId != null) && (this.itemTypes.ContainsKey(items_.itemTypeId)))
				{
					ItemTypes itpr_ = this.itemTypes[items_.itemTypeId];
					items_.ItemType = itpr_;
					if (itpr_.ItemsItemType == null)
					{
						itpr_.ItemsItemType = new HashSet<Items>();
					}
					itpr_.ItemsItemType.Add(items_);
					linkCount++;
				}
			}
			// Jacket slot. It fills ClothSetsJacket on the cloth.
			foreach(ClothSets clothSets_ in clothSets.Values)
			{
				if (this.clothes.ContainsKey(clothSets_.jacketId))
				{
					Clothes cl_ = this.clothes[clothSets_.jacketId];
					clothSets_.Jacket = cl_;
					if (cl_.ClothSetsJacket == null)
					{
						cl_.ClothSetsJacket = new HashSet<ClothSets>();
					}
					cl_.ClothSetsJacket.Add(clothSets_);
					linkCount++;
				}
			}
			// Rooms belong to locations, and locations belong to maps in the next block, giving
			// room to location to map once both have run.
			foreach(Rooms rooms_ in rooms.Values)
			{
				if (this.locations.ContainsKey(rooms_.locationId))
				{
					Locations loc_ = this.locations[rooms_.locationId];
					rooms_.Location = loc_;
					if (loc_.RoomsLocation == null)
					{
						loc_.RoomsLocation = new HashSet<Rooms>();
					}
					loc_.RoomsLocation.Add(rooms_);
					linkCount++;
				}
			}
			// The int mapId fills LocationsMap. A location whose mapId matches no map still keeps
			// any rooms linked to it above.
			foreach(Locations locations_ in locations.Values)
			{
				if (this.maps.ContainsKey(locations_.mapId))
				{
					Maps mp_ = this.maps[locations_.mapId];
					locations_.Map = mp_;
					if (mp_.LocationsMap == null)
					{
						mp_.LocationsMap = new HashSet<Locations>();
					}
					mp_.LocationsMap.Add(locations_);
					linkCount++;
				}
			}
			// The nested ifs here behave like the combined null guard used elsewhere: a null
			// mapMusic is skipped before the lookup that would throw.
			foreach(Maps maps_ in maps.Values)
			{
				if (maps_.mapMusic != null)
				{
					if (this.sounds.ContainsKey(maps_.mapMusic))
					{
						Sounds snd_ = this.sounds[maps_.mapMusic];
						maps_.MapMusic = snd_;
						if (snd_.MapsMapMusic == null)
						{
							snd_.MapsMapMusic = new HashSet<Maps>();
						}
						snd_.MapsMapMusic.Add(maps_);
						linkCount++;
					}
				}
			}
			// Same nested null guard for the string metricsCode. Actors without one keep a null
			// Metrics unless it was set earlier.
			foreach(Actors actors_ in actors.Values)
			{
				if (actors_.metricsCode != null)
				{
					if (this.metricTypes.ContainsKey(actors_.metricsCode))
					{
						MetricTypes mtr_ = this.metricTypes[actors_.metricsCode];
						actors_.Metrics = mtr_;
						if (mtr_.ActorsMetrics == null)
						{
							mtr_.ActorsMetrics = new HashSet<Actors>();
						}
						mtr_.ActorsMetrics.Add(actors_);
						linkCount++;
					}
				}
			}
			// The dialog's minigame key is looked up in dialogTemplates, not in minigames. The
			// template collects these dialogs in DialogsMinigame.
			foreach(Dialogs dialogs_ in dialogs.Values)
			{
				if (this.dialogTemplates.ContainsKey(dialogs_.minigame))
				{
					DialogTemplates mini_ = this.dialogTemplates[dialogs_.minigame];
					dialogs_.Minigame = mini_;
					if (mini_.DialogsMinigame == null)
					{
						mini_.DialogsMinigame = new HashSet<Dialogs>();
					}
					mini_.DialogsMinigame.Add(dialogs_);
					linkCount++;
				}
			}
			// Third StatIcons key, the large minigame icon, filling StatIconsMinigameLargeIcon.
			foreach(StatIcons statIcons_ in statIcons.Values)
			{
				if (this.guiIcons.ContainsKey(statIcons_.minigameLargeIconId))
				{
					GuiIcons gd_ = this.guiIcons[statIcons_.minigameLargeIconId];
					statIcons_.MinigameLargeIcon = gd_;
					if (gd_.StatIconsMinigameLargeIcon == null)
					{
						gd_.StatIconsMinigameLargeIcon = new HashSet<StatIcons>();
					}
					gd_.StatIconsMinigameLargeIcon.Add(statIcons_);
					linkCount++;
				}
			}
			// Fourth StatIcons key, the small minigame icon. A guiIcons row used as both large and
			// small icon appears in both sets.
			foreach(StatIcons statIcons_ in statIcons.Values)
			{
				if (this.guiIcons.ContainsKey(statIcons_.minigameSmallIconId))
				{
					GuiIcons gd_ = this.guiIcons[statIcons_.minigameSmallIconId];
					statIcons_.MinigameSmallIcon = gd_;
					if (gd_.StatIconsMinigameSmallIcon == null)
					{
						gd_.StatIconsMinigameSmallIcon = new HashSet<StatIcons>();
					}
					gd_.StatIconsMinigameSmallIcon.Add(statIcons_);
					linkCount++;
				}
			}
			// minigameTypeCode is a string key, so it is checked for null first. The type collects
			// its minigames in MinigamesMinigameType.
			foreach(Minigames minigames_ in minigames.Values)
			{
				if ((minigames_.minigameTypeCode != null) && (this.minigameTypes.ContainsKey(minigames_.minigameTypeCode)))
				{
					MinigameTypes mini_ = this.minigameTypes[minigames_.minigameTypeCode];
					minigames_.MinigameType = mini_;
					if (mini_.MinigamesMinigameType == null)
					{
						mini_.MinigamesMinigameType = new HashSet<Minigames>();
					}
					mini_.MinigamesMinigameType.Add(minigames_);
					linkCount++;
				}
			}
			// Payment positions are keyed by string but point to money types by int id. A later
			// block also links them to platforms.
			foreach(PaymentPositions paymentPositions_ in paymentPositions.Values)
			{
				if (this.moneyTypes.ContainsKey(paymentPositions_.moneyType))
				{
					MoneyTypes mny_ = this.moneyTypes[paymentPositions_.moneyType];
					paymentPositions_.MoneyType = mny_;
					if (mny_.PaymentPositionsMoneyType == null)
					{
						mny_.PaymentPositionsMoneyType = new HashSet<PaymentPositions>();
					}
					mny_.PaymentPositionsMoneyType.Add(paymentPositions_);
					linkCount++;
				}
			}
			// Reference inside one table: nextQuest names another quest. That quest's
			// QuestsNextQuest gathers every quest leading to it, so chains can be walked backwards
			// from the target.
			foreach(Quests quests_ in quests.Values)
			{
				if (this.quests.ContainsKey(quests_.nextQuest))
				{
					Quests qst_ = this.quests[quests_.nextQuest];
					quests_.NextQuest = qst_;
					if (qst_.QuestsNextQuest == null)
					{
						qst_.QuestsNextQuest = new HashSet<Quests>();
					}
					qst_.QuestsNextQuest.Add(quests_);
					linkCount++;
				}
			}
			// The quest's npc is an int key into npcs. The npc collects the quests it offers in
			// QuestsNpc.
			foreach(Quests quests_ in quests.Values)
			{
				if (this.npcs.ContainsKey(quests_.npc))
				{
					Npcs npc_ = this.npcs[quests_.npc];
					quests_.Npc = npc_;
					if (npc_.QuestsNpc == null)
					{
						npc_.QuestsNpc = new HashSet<Quests>();
					}
					npc_.QuestsNpc.Add(quests_);
					linkCount++;
				}
			}
			// Opponent team for match templates. It fills MatchTemplatesOpponentTeam on the hockey
			// team.
			foreach(MatchTemplates matchTemplates_ in matchTemplates.Values)
			{
				if (this.hockeyTeams.ContainsKey(matchTemplates_.opponentTeam))
				{
					HockeyTeams hcyt_ = this.hockeyTeams[matchTemplates_.opponentTeam];
					matchTemplates_.OpponentTeam = hcyt_;
					if (hcyt_.MatchTemplatesOpponentTeam == null)
					{
						hcyt_.MatchTemplatesOpponentTeam = new HashSet<MatchTemplates>();
					}
					hcyt_.MatchTemplatesOpponentTeam.Add(matchTemplates_);
					linkCount++;
				}
			}
			// Minigames also name an opponent team. They fill a separate set,
			// MinigamesOpponentTeam, on the same HockeyTeams rows.
			foreach(Minigames minigames_ in minigames.Values)
			{
				if (this.hockeyTeams.ContainsKey(minigames_.opponentTeam))
				{
					HockeyTeams hcyt_ = this.hockeyTeams[minigames_.opponentTeam];
					minigames_.OpponentTeam = hcyt_;
					if (hcyt_.MinigamesOpponentTeam == null)
					{
						hcyt_.MinigamesOpponentTeam = new HashSet<Minigames>();
					}
					hcyt_.MinigamesOpponentTeam.Add(minigames_);
					linkCount++;
				}
			}
			// Pants slot. It fills ClothSetsPants on the cloth.
			foreach(ClothSets clothSets_ in clothSets.Values)
			{
				if (this.clothes.ContainsKey(clothSets_.pantsId))
				{
					Clothes cl_ = this.clothes[clothSets_.pantsId];
					clothSets_.Pants = cl_;
					if (cl_.ClothSetsPants == null)
					{
						cl_.ClothSetsPants = new HashSet<ClothSets>();
					}
					cl_.ClothSetsPants.Add(clothSets_);
					linkCount++;
				}
			}
			// Star types and talk types both name a picture in guiIcons, each through its own int
			// key and its own set on GuiIcons.
			foreach(StarTypes starTypes_ in starTypes.Values)
			{
				if (this.guiIcons.ContainsKey(starTypes_.picture))
				{
					GuiIcons gd_ = this.guiIcons[starTypes_.picture];
					starTypes_.Picture = gd_;
					if (gd_.StarTypesPicture == null)
					{
						gd_.StarTypesPicture = new HashSet<StarTypes>();
					}
					gd_.StarTypesPicture.Add(starTypes_);
					linkCount++;
				}
			}
			// Talk-type picture. It fills TalkTypesPicture, and npcs link to talk types in a later
			// block.
			foreach(TalkTypes talkTypes_ in talkTypes.Values)
			{
				if (this.guiIcons.ContainsKey(talkTypes_.picture))
				{
					GuiIcons gd_ = this.guiIcons[talkTypes_.picture];
					talkTypes_.Picture = gd_;
					if (gd_.TalkTypesPicture == null)
					{
						gd_.TalkTypesPicture = new HashSet<TalkTypes>();
					}
					gd_.TalkTypesPicture.Add(talkTypes_);
					linkCount++;
				}
			}
			// Second payment-position key. The int platform field fills PaymentPositionsPlatform
			// on the platform.
			foreach(PaymentPositions paymentPositions_ in paymentPositions.Values)
			{
				if (this.platforms.ContainsKey(paymentPositions_.platform))
				{
					Platforms pl_ = this.platforms[paymentPositions_.platform];
					paymentPositions_.Platform = pl_;
					if (pl_.PaymentPositionsPlatform == null)
					{
						pl_.PaymentPositionsPlatform = new HashSet<PaymentPositions>();
					}
					pl_.PaymentPositionsPlatform.Add(paymentPositions_);
					linkCount++;
				}
			}
			// Player emote of a minigame, the counterpart of the emoteFriend block. It fills
			// MinigamesPlayerEmote.
			foreach(Minigames minigames_ in minigames.Values)
			{
				if (this.actorEmoteTypes.ContainsKey(minigames_.playerEmote))
				{
					ActorEmoteTypes emo_ = this.actorEmoteTypes[minigames_.playerEmote];
					minigames_.PlayerEmote = emo_;
					if (emo_.MinigamesPlayerEmote == null)
					{
						emo_.MinigamesPlayerEmote = new HashSet<Minigames>();
					}
					emo_.MinigamesPlayerEmote.Add(minigames_);
					linkCount++;
				}
			}
			// Fourth context key. The int resolution field fills ContextsResolution.
			foreach(Contexts contexts_ in contexts.Values)
			{
				if (this.contextResolutions.ContainsKey(contexts_.resolution))
				{
					ContextResolutions ctx_ = this.contextResolutions[contexts_.resolution];
					contexts_.Resolution = ctx_;
					if (ctx_.ContextsResolution == null)
					{
						ctx_.ContextsResolution = new HashSet<Contexts>();
					}
					ctx_.ContextsResolution.Add(contexts_);
					linkCount++;
				}
			}
			// roomEnterSound is a string key with the nested null guard. A null value means the
			// room is skipped, not an error.
			foreach(Rooms rooms_ in rooms.Values)
			{
				if (rooms_.roomEnterSound != null)
				{
					if (this.sounds.ContainsKey(rooms_.roomEnterSound))
					{
						Sounds snd_ = this.sounds[rooms_.roomEnterSound];
						rooms_.RoomEnterSound = snd_;
						if (snd_.RoomsRoomEnterSound == null)
						{
							snd_.RoomsRoomEnterSound = new HashSet<Rooms>();
						}
						snd_.RoomsRoomEnterSound.Add(rooms_);
						linkCount++;
					}
				}
			}
			// The npc's room. This fills NpcsRoom, which is separate from ActorsActorRoom even
			// when the npc's actor points to the same room.
			foreach(Npcs npcs_ in npcs.Values)
			{
				if (this.rooms.ContainsKey(npcs_.roomId))
				{
					Rooms rm_ = this.rooms[npcs_.roomId];
					npcs_.Room = rm_;
					if (rm_.NpcsRoom == null)
					{
						rm_.NpcsRoom = new HashSet<Npcs>();
					}
					rm_.NpcsRoom.Add(npcs_);
					linkCount++;
				}
			}
			// Each tile's room is resolved here, and its tile image in a later block.
			foreach(RoomTiles roomTiles_ in roomTiles.Values)
			{
				if (this.rooms.ContainsKey(roomTiles_.roomId))
				{
					Rooms rm_ = this.rooms[roomTiles_.roomId];
					roomTiles_.Room = rm_;
					if (rm_.RoomTilesRoom == null)
					{
						rm_.RoomTilesRoom = new HashSet<RoomTiles>();
					}
					rm_.RoomTilesRoom.Add(roomTiles_);
					linkCount++;
				}
			}
			// Room visuals join their room through an int roomId. They also resolve a surface
			// object and a visual asset further down.
			foreach(RoomVisuals roomVisuals_ in roomVisuals.Values)
			{
				if (this.rooms.ContainsKey(roomVisuals_.roomId))
				{
					Rooms rm_ = this.rooms[roomVisuals_.roomId];
					roomVisuals_.Room = rm_;
					if (rm_.RoomVisualsRoom == null)
					{
						rm_.RoomVisualsRoom = new HashSet<RoomVisuals>();
					}
					rm_.RoomVisualsRoom.Add(roomVisuals_);
					linkCount++;
				}
			}
			// Room music uses a second string key into sounds. A sound used both as enter sound
			// and as music appears in both RoomsRoomEnterSound and RoomsRoomMusic.
			foreach(Rooms rooms_ in rooms.Values)
			{
				if (rooms_.roomMusic != null)
				{
					if (this.sounds.ContainsKey(rooms_.roomMusic))
					{
						Sounds snd_ = this.sounds[rooms_.roomMusic];
						rooms_.RoomMusic = snd_;
						if (snd_.RoomsRoomMusic == null)
						{
							snd_.RoomsRoomMusic = new HashSet<Rooms>();
						}
						snd_.RoomsRoomMusic.Add(rooms_);
						linkCount++;
					}
				}
			}
			// Farms and works both point to room visuals, filling FarmsRoomVisual here and
			// WorksRoomVisual next.
			foreach(Farms farms_ in farms.Values)
			{
				if (this.roomVisuals.ContainsKey(farms_.roomVisualId))
				{
					RoomVisuals rm_ = this.roomVisuals[farms_.roomVisualId];
					farms_.RoomVisual = rm_;
					if (rm_.FarmsRoomVisual == null)
					{
						rm_.FarmsRoomVisual = new HashSet<Farms>();
					}
					rm_.FarmsRoomVisual.Add(farms_);
					linkCount++;
				}
			}
			// Room visual of a work. It fills WorksRoomVisual.
			foreach(Works works_ in works.Values)
			{
				if (this.roomVisuals.ContainsKey(works_.roomVisualId))
				{
					RoomVisuals rm_ = this.roomVisuals[works_.roomVisualId];
					works_.RoomVisual = rm_;
					if (rm_.WorksRoomVisual == null)
					{
						rm_.WorksRoomVisual = new HashSet<Works>();
					}
					rm_.WorksRoomVisual.Add(works_);
					linkCount++;
				}
			}
			// serverPool is a string key into serverPools, so it is checked for null first. The
			// pool collects its rate limits in ServerRateLimitsServerPool.
			foreach(ServerRateLimits serverRateLimits_ in serverRateLimits.Values)
			{
				if ((serverRateLimits_.serverPool != null) && (this.serverPools.ContainsKey(serverRateLimits_.serverPool)))
				{
					ServerPools ser_ = this.serverPools[serverRateLimits_.serverPool];
					serverRateLimits_.ServerPool = ser_;
					if (ser_.ServerRateLimitsServerPool == null)
					{
						ser_.ServerRateLimitsServerPool = new HashSet<ServerRateLimits>();
					}
					ser_.ServerRateLimitsServerPool.Add(serverRateLimits_);
					linkCount++;
				}
			}
			// sexCode is an int key into sexes. The sex row collects its actors in ActorsSex.
			foreach(Actors actors_ in actors.Values)
			{
				if (this.sexes.ContainsKey(actors_.sexCode))
				{
					Sexes sx_ = this.sexes[actors_.sexCode];
					actors_.Sex = sx_;
					if (sx_.ActorsSex == null)
					{
						sx_.ActorsSex = new HashSet<Actors>();
					}
					sx_.ActorsSex.Add(actors_);
					linkCount++;
				}
			}
			// Item types name a shop by string code, checked for null first. The shop lists its
			// item types in ItemTypesShop.
			foreach(ItemTypes itemTypes_ in itemTypes.Values)
			{
				if ((itemTypes_.shopCode != null) && (this.shops.ContainsKey(itemTypes_.shopCode)))
				{
					Shops shp_ = this.shops[itemTypes_.shopCode];
					itemTypes_.Shop = shp_;
					if (shp_.ItemTypesShop == null)
					{
						shp_.ItemTypesShop = new HashSet<ItemTypes>();
					}
					shp_.ItemTypesShop.Add(itemTypes_);
					linkCount++;
				}
			}
			// Fifth StatIcons key, the shop icon, filling StatIconsShopIcon.
			foreach(StatIcons statIcons_ in statIcons.Values)
			{
				if (this.guiIcons.ContainsKey(statIcons_.shopIconId))
				{
					GuiIcons gd_ = this.guiIcons[statIcons_.shopIconId];
					statIcons_.ShopIcon = gd_;
					if (gd_.StatIconsShopIcon == null)
					{
						gd_.StatIconsShopIcon = new HashSet<StatIcons>();
					}
					gd_.StatIconsShopIcon.Add(statIcons_);
					linkCount++;
				}
			}
			// Emotes name their own skeleton, which is separate from the back-view and front-view
			// skeletons of the actor they belong to.
			foreach(ActorEmotes actorEmotes_ in actorEmotes.Values)
			{
				if (this.skeletons.ContainsKey(actorEmotes_.skeleton))
				{
					Skeletons sks_ = this.skeletons[actorEmotes_.skeleton];
					actorEmotes_.Skeleton = sks_;
					if (sks_.ActorEmotesSkeleton == null)
					{
						sks_.ActorEmotesSkeleton = new HashSet<ActorEmotes>();
					}
					sks_.ActorEmotesSkeleton.Add(actorEmotes_);
					linkCount++;
				}
			}
			// Slots belong to a skeleton. Together with the skeleton-type block below this gives
			// slot to skeleton to type.
			foreach(SkeletonSlots skeletonSlots_ in skeletonSlots.Values)
			{
				if (this.skeletons.ContainsKey(skeletonSlots_.skeletonId))
				{
					Skeletons sks_ = this.skeletons[skeletonSlots_.skeletonId];
					skeletonSlots_.Skeleton = sks_;
					if (sks_.SkeletonSlotsSkeleton == null)
					{
						sks_.SkeletonSlotsSkeleton = new HashSet<SkeletonSlots>();
					}
					sks_.SkeletonSlotsSkeleton.Add(skeletonSlots_);
					linkCount++;
				}
			}
			// Like the cloth block above, this walks clothParts and so covers merged emotion parts
			// only if the merge already ran. Matching parts join the slot's
			// ClothPartsSkeletonSlot.
			foreach(ClothParts clothParts_ in clothParts.Values)
			{
				if (this.skeletonSlots.ContainsKey(clothParts_.skeletonSlotId))
				{
					SkeletonSlots sks_ = this.skeletonSlots[clothParts_.skeletonSlotId];
					clothParts_.SkeletonSlot = sks_;
					if (sks_.ClothPartsSkeletonSlot == null)
					{
						sks_.ClothPartsSkeletonSlot = new HashSet<ClothParts>();
					}
					sks_.ClothPartsSkeletonSlot.Add(clothParts_);
					linkCount++;
				}
			}
			// Skeletons are grouped by type. The type's SkeletonsSkeletonType collects every
			// skeleton whose key matched.
			foreach(Skeletons skeletons_ in skeletons.Values)
			{
				if (this.skeletonTypes.ContainsKey(skeletons_.skeletonTypeId))
				{
					SkeletonTypes st_ = this.skeletonTypes[skeletons_.skeletonTypeId];
					skeletons_.SkeletonType = st_;
					if (st_.SkeletonsSkeletonType == null)
					{
						st_.SkeletonsSkeletonType = new HashSet<Skeletons>();
					}
					st_.SkeletonsSkeletonType.Add(skeletons_);
					linkCount++;
				}
			}
			// Skin slot of the cloth set. It fills ClothSetsSkin on the cloth.
			foreach(ClothSets clothSets_ in clothSets.Values)
			{
				if (this.clothes.ContainsKey(clothSets_.skinId))
				{
					Clothes cl_ = this.clothes[clothSets_.skinId];
					clothSets_.Skin = cl_;
					if (cl_.ClothSetsSkin == null)
					{
						cl_.ClothSetsSkin = new HashSet<ClothSets>();
					}
					cl_.ClothSetsSkin.Add(clothSets_);
					linkCount++;
				}
			}
			// Reference inside one table: a slot's skinSlotId names another slot, which gathers
			// its referrers in SkeletonSlotsSkinSlot. A slot pointing at its own key ends up in
			// its own set.
			foreach(SkeletonSlots skeletonSlots_ in skeletonSlots.Values)
			{
				if (this.skeletonSlots.ContainsKey(skeletonSlots_.skinSlotId))
				{
					SkeletonSlots sks_ = this.skeletonSlots[skeletonSlots_.skinSlotId];
					skeletonSlots_.SkinSlot = sks_;
					if (sks_.SkeletonSlotsSkinSlot == null)
					{
						sks_.SkeletonSlotsSkinSlot = new HashSet<SkeletonSlots>();
					}
					sks_.SkeletonSlotsSkinSlot.Add(skeletonSlots_);
					linkCount++;
				}
			}
			// Skirt slot, the last of the eight cloth-set slots, filling ClothSetsSkirt.
			foreach(ClothSets clothSets_ in clothSets.Values)
			{
				if (this.clothes.ContainsKey(clothSets_.skirtId))
				{
					Clothes cl_ = this.clothes[clothSets_.skirtId];
					clothSets_.Skirt = cl_;
					if (cl_.ClothSetsSkirt == null)
					{
						cl_.ClothSetsSkirt = new HashSet<ClothSets>();
					}
					cl_.ClothSetsSkirt.Add(clothSets_);
					linkCount++;
				}
			}
			// Phone apps, sexes and works each name a sound by string code. Each is checked for
			// null and fills its own set on Sounds.
			foreach(PhoneApps phoneApps_ in phoneApps.Values)
			{
				if ((phoneApps_.sound != null) && (this.sounds.ContainsKey(phoneApps_.sound)))
				{
					Sounds snd_ = this.sounds[phoneApps_.sound];
					phoneApps_.Sound = snd_;
					if (snd_.PhoneAppsSound == null)
					{
						snd_.PhoneAppsSound = new HashSet<PhoneApps>();
					}
					snd_.PhoneAppsSound.Add(phoneApps_);
					linkCount++;
				}
			}
			// Sound for a sex row. It fills SexesSound.
			foreach(Sexes sexes_ in sexes.Values)
			{
				if ((sexes_.sound != null) && (this.sounds.ContainsKey(sexes_.sound)))
				{
					Sounds snd_ = this.sounds[sexes_.sound];
					sexes_.Sound = snd_;
					if (snd_.SexesSound == null)
					{
						snd_.SexesSound = new HashSet<Sexes>();
					}
					snd_.SexesSound.Add(sexes_);
					linkCount++;
				}
			}
			// Works have two sound keys, sound here and soundDone next. One sound can serve both
			// and is then listed in WorksSound and WorksSoundDone.
			foreach(Works works_ in works.Values)
			{
				if ((works_.sound != null) && (this.sounds.ContainsKey(works_.sound)))
				{
					Sounds snd_ = this.sounds[works_.sound];
					works_.Sound = snd_;
					if (snd_.WorksSound == null)
					{
						snd_.WorksSound = new HashSet<Works>();
					}
					snd_.WorksSound.Add(works_);
					linkCount++;
				}
			}
			// Done sound of a work. It has the same null guard and fills WorksSoundDone.
			foreach(Works works_ in works.Values)
			{
				if ((works_.soundDone != null) && (this.sounds.ContainsKey(works_.soundDone)))
				{
					Sounds snd_ = this.sounds[works_.soundDone];
					works_.SoundDone = snd_;
					if (snd_.WorksSoundDone == null)
					{
						snd_.WorksSoundDone = new HashSet<Works>();
					}
					snd_.WorksSoundDone.Add(works_);
					linkCount++;
				}
			}
			// Reference inside one table: sportActor names another actor, which gathers its
			// referrers in ActorsSportActor. An actor naming its own key links to itself.
			foreach(Actors actors_ in actors.Values)
			{
				if (this.actors.ContainsKey(actors_.sportActor))
				{
					Actors act_ = this.actors[actors_.sportActor];
					actors_.SportActor = act_;
					if (act_.ActorsSportActor == null)
					{
						act_.ActorsSportActor = new HashSet<Actors>();
					}
					act_.ActorsSportActor.Add(actors_);
					linkCount++;
				}
			}
			// Levels belong to a star type through an int key. The type collects its levels in
			// StarLevelsStarType.
			foreach(StarLevels starLevels_ in starLevels.Values)
			{
				if (this.starTypes.ContainsKey(starLevels_.starType))
				{
					StarTypes str_ = this.starTypes[starLevels_.starType];
					starLevels_.StarType = str_;
					if (str_.StarLevelsStarType == null)
					{
						str_.StarLevelsStarType = new HashSet<StarLevels>();
					}
					str_.StarLevelsStarType.Add(starLevels_);
					linkCount++;
				}
			}
			// Money types, items and stat levels each name a stat by string code. Each is
			// null-checked and fills its own set on Stats.
			foreach(MoneyTypes moneyTypes_ in moneyTypes.Values)
			{
				if ((moneyTypes_.stat != null) && (this.stats.ContainsKey(moneyTypes_.stat)))
				{
					Stats sts_ = this.stats[moneyTypes_.stat];
					moneyTypes_.Stat = sts_;
					if (sts_.MoneyTypesStat == null)
					{
						sts_.MoneyTypesStat = new HashSet<MoneyTypes>();
					}
					sts_.MoneyTypesStat.Add(moneyTypes_);
					linkCount++;
				}
			}
			// Item stat code. It fills ItemsStat, which is separate from ItemsCurrency even when
			// both codes name the same stat.
			foreach(Items items_ in items.Values)
			{
				if ((items_.statCode != null) && (this.stats.ContainsKey(items_.statCode)))
				{
					Stats sts_ = this.stats[items_.statCode];
					items_.Stat = sts_;
					if (sts_.ItemsStat == null)
					{
						sts_.ItemsStat = new HashSet<Items>();
					}
					sts_.ItemsStat.Add(items_);
					linkCount++;
				}
			}
			// Stat levels attach to their stat, whose StatLevelsStat then lists them. The HashSet
			// keeps them in no particular order.
			foreach(StatLevels statLevels_ in statLevels.Values)
			{
				if ((statLevels_.statCode != null) && (this.stats.ContainsKey(statLevels_.statCode)))
				{
					Stats sts_ = this.stats[statLevels_.statCode];
					statLevels_.Stat = sts_;
					if (sts_.StatLevelsStat == null)
					{
						sts_.StatLevelsStat = new HashSet<StatLevels>();
					}
					sts_.StatLevelsStat.Add(statLevels_);
					linkCount++;
				}
			}
			// Stats join a group by string code. Stats with a null statGroupCode are skipped
			// before the lookup.
			foreach(Stats stats_ in stats.Values)
			{
				if ((stats_.statGroupCode != null) && (this.statGroups.ContainsKey(stats_.statGroupCode)))
				{
					StatGroups stg_ = this.statGroups[stats_.statGroupCode];
					stats_.StatGroup = stg_;
					if (stg_.StatsStatGroup == null)
					{
						stg_.StatsStatGroup = new HashSet<Stats>();
					}
					stg_.StatsStatGroup.Add(stats_);
					linkCount++;
				}
			}
			// statIconId is an int key, so no null guard is needed. The stat icon collects its
			// stats in StatsStatIcon.
			foreach(Stats stats_ in stats.Values)
			{
				if (this.statIcons.ContainsKey(stats_.statIconId))
				{
					StatIcons sti_ = this.statIcons[stats_.statIconId];
					stats_.StatIcon = sti_;
					if (sti_.StatsStatIcon == null)
					{
						sti_.StatsStatIcon = new HashSet<Stats>();
					}
					sti_.StatsStatIcon.Add(stats_);
					linkCount++;
				}
			}
			// Reference inside one table: surfaceObjectId names another room visual, which gathers
			// the visuals that point to it in RoomVisualsSurfaceObject.
			foreach(RoomVisuals roomVisuals_ in roomVisuals.Values)
			{
				if (this.roomVisuals.ContainsKey(roomVisuals_.surfaceObjectId))
				{
					RoomVisuals rm_ = this.roomVisuals[roomVisuals_.surfaceObjectId];
					roomVisuals_.SurfaceObject = rm_;
					if (rm_.RoomVisualsSurfaceObject == null)
					{
						rm_.RoomVisualsSurfaceObject = new HashSet<RoomVisuals>();
					}
					rm_.RoomVisualsSurfaceObject.Add(roomVisuals_);
					linkCount++;
				}
			}
			// The npc's talk type fills NpcsTalkType on the talk type, whose picture was resolved
			// above.
			foreach(Npcs npcs_ in npcs.Values)
			{
				if (this.talkTypes.ContainsKey(npcs_.talkType))
				{
					TalkTypes tp_ = this.talkTypes[npcs_.talkType];
					npcs_.TalkType = tp_;
					if (tp_.NpcsTalkType == null)
					{
						tp_.NpcsTalkType = new HashSet<Npcs>();
					}
					tp_.NpcsTalkType.Add(npcs_);
					linkCount++;
				}
			}
			// tileId is looked up in roomTileImages, not in roomTiles. The image collects its
			// tiles in RoomTilesTile.
			foreach(RoomTiles roomTiles_ in roomTiles.Values)
			{
				if (this.roomTileImages.ContainsKey(roomTiles_.tileId))
				{
					RoomTileImages rt_ = this.roomTileImages[roomTiles_.tileId];
					roomTiles_.Tile = rt_;
					if (rt_.RoomTilesTile == null)
					{
						rt_.RoomTilesTile = new HashSet<RoomTiles>();
					}
					rt_.RoomTilesTile.Add(roomTiles_);
					linkCount++;
				}
			}
			// Fifth context key, the translation context, filling ContextsTranslationContext.
			foreach(Contexts contexts_ in contexts.Values)
			{
				if (this.translationContexts.ContainsKey(contexts_.translationContext))
				{
					TranslationContexts ctx_ = this.translationContexts[contexts_.translationContext];
					contexts_.TranslationContext = ctx_;
					if (ctx_.ContextsTranslationContext == null)
					{
						ctx_.ContextsTranslationContext = new HashSet<Contexts>();
					}
					ctx_.ContextsTranslationContext.Add(contexts_);
					linkCount++;
				}
			}
			// Dialog templates resolve their type through typeId. The type lists its templates in
			// DialogTemplatesType.
			foreach(DialogTemplates dialogTemplates_ in dialogTemplates.Values)
			{
				if (this.dialogTemplatesTypes.ContainsKey(dialogTemplates_.typeId))
				{
					DialogTemplatesTypes dt_ = this.dialogTemplatesTypes[dialogTemplates_.typeId];
					dialogTemplates_.Type = dt_;
					if (dt_.DialogTemplatesType == null)
					{
						dt_.DialogTemplatesType = new HashSet<DialogTemplates>();
					}
					dt_.DialogTemplatesType.Add(dialogTemplates_);
					linkCount++;
				}
			}
			// Last of the six context keys, the video type, filling ContextsVideoType.
			foreach(Contexts contexts_ in contexts.Values)
			{
				if (this.videoTypes.ContainsKey(contexts_.videoType))
				{
					VideoTypes vd_ = this.videoTypes[contexts_.videoType];
					contexts_.VideoType = vd_;
					if (vd_.ContextsVideoType == null)
					{
						vd_.ContextsVideoType = new HashSet<Contexts>();
					}
					vd_.ContextsVideoType.Add(contexts_);
					linkCount++;
				}
			}
			// Visual asset of a room visual. It fills RoomVisualsVisualAsset on the asset.
			foreach(RoomVisuals roomVisuals_ in roomVisuals.Values)
			{
				if (this.visualAssets.ContainsKey(roomVisuals_.visualAssetId))
				{
					VisualAssets vAsts_ = this.visualAssets[roomVisuals_.visualAssetId];
					roomVisuals_.VisualAsset = vAsts_;
					if (vAsts_.RoomVisualsVisualAsset == null)
					{
						vAsts_.RoomVisualsVisualAsset = new HashSet<RoomVisuals>();
					}
					vAsts_.RoomVisualsVisualAsset.Add(roomVisuals_);
					linkCount++;
				}
			}
			// workRewardStatId is a string key with the nested null guard. Works without a reward
			// stat keep a null WorkRewardStat unless it was set earlier.
			foreach(Works works_ in works.Values)
			{
				if (works_.workRewardStatId != null)
				{
					if (this.stats.ContainsKey(works_.workRewardStatId))
					{
						Stats sts_ = this.stats[works_.workRewardStatId];
						works_.WorkRewardStat = sts_;
						if (sts_.WorksWorkRewardStat == null)
						{
							sts_.WorksWorkRewardStat = new HashSet<Works>();
						}
						sts_.WorksWorkRewardStat.Add(works_);
						linkCount++;
					}
				}
			}
			// The reward type is an int key into workRewardType, which is resolved separately from
			// the reward stat above.
			foreach(Works works_ in works.Values)
			{
				if (this.workRewardType.ContainsKey(works_.workRewardTypeId))
				{
					WorkRewardType wrk_ = this.workRewardType[works_.workRewardTypeId];
					works_.WorkRewardType = wrk_;
					if (wrk_.WorksWorkRewardType == null)
					{
						wrk_.WorksWorkRewardType = new HashSet<Works>();
					}
					wrk_.WorksWorkRewardType.Add(works_);
					linkCount++;
				}
			}
			// Work stages. The int workStagesId fills WorksWorkStages on the stage row.
			foreach(Works works_ in works.Values)
			{
				if (this.workStages.ContainsKey(works_.workStagesId))
				{
					WorkStages wrk_ = this.workStages[works_.workStagesId];
					works_.WorkStages = wrk_;
					if (wrk_.WorksWorkStages == null)
					{
						wrk_.WorksWorkStages = new HashSet<Works>();
					}
					wrk_.WorksWorkStages.Add(works_);
					linkCount++;
				}
			}
			// Work type, the last of the works links, filling WorksWorkType.
			foreach(Works works_ in works.Values)
			{
				if (this.workTypes.ContainsKey(works_.workTypeId))
				{
					WorkTypes wrk_ = this.workTypes[works_.workTypeId];
					works_.WorkType = wrk_;
					if (wrk_.WorksWorkType == null)
					{
						wrk_.WorksWorkType = new HashSet<Works>();
					}
					wrk_.WorksWorkType.Add(works_);
					linkCount++;
				}
			}
			// Sixth and last StatIcons key, the world icon, filling StatIconsWorldIcon.
			foreach(StatIcons statIcons_ in statIcons.Values)
			{
				if (this.guiIcons.ContainsKey(statIcons_.worldIconId))
				{
					GuiIcons gd_ = this.guiIcons[statIcons_.worldIconId];
					statIcons_.WorldIcon = gd_;
					if (gd_.StatIconsWorldIcon == null)
					{
						gd_.StatIconsWorldIcon = new HashSet<StatIcons>();
					}
					gd_.StatIconsWorldIcon.Add(statIcons_);
					linkCount++;
				}
			}
			// The message says objects, but the number is links made: a row linked through three
			// fields counts three times. The elapsed time covers only this linking pass, not the
			// loading of the tables.
			System.Log.Info("Linking for {0} objects took {1} ms", linkCount, stopwatch.ElapsedMilliseconds);
		}
	}
}
