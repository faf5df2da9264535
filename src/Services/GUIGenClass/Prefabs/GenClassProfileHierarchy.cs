/*
 * Fills in the profile window under the root in gameobject: a root stretched over its parent,
 * holding a hidden content panel. The panel holds a clickable character base, eight stat rows, two
 * titled success sliders, five star images and a close button, each stored in a ProfileViewModel
 * field. Child makes each node with a RectTransform on the UI layer, and SuccessLevel builds one
 * slider row on top of it. Each inner view model gets CallPostAwake once its fields are set, and
 * the profile view model gets it last.
 */
namespace Services.GUIGenClass.Prefabs
{
	// The generated hierarchy of the profile window (the first commit holds only its BuildInitial): the player's
	// portrait, the characteristics of the physical and social groups, the two success bars, the level stars and
	// the close button, as ProfileViewModel looks them up.
	public partial class GenClassProfile
	{
		public GenClassProfile() {}
		public override void BuildHierarchy()
		{
			Zallanex.ViewModels.ProfileViewModel profileViewModel = TalriTec.Utils.GameObjectUtils.GetOrSet<Zallanex.ViewModels.ProfileViewModel>(gameobject);
			UnityEngine.RectTransform rectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(gameobject);
			UnityEngine.GameObject content = Child(gameobject, "content");
			TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(content);
			UnityEngine.GameObject characterBase = Child(content, "characterBase");
			TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(characterBase);
			TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Button>(characterBase);
			UnityEngine.GameObject statsPanel = Child(content, "stats");
			// Eight stat slots; each pass makes a new child named "stat", so all eight siblings
			// share one name and are told apart only by their array index.
			profileViewModel.stats = new Zallanex.ViewModels.CharacterStatViewModel[8];
			for (int i = 0; i < profileViewModel.stats.Length; i++)
			{
				UnityEngine.GameObject stat = Child(statsPanel, "stat");
				Zallanex.ViewModels.CharacterStatViewModel statViewModel = TalriTec.Utils.GameObjectUtils.GetOrSet<Zallanex.ViewModels.CharacterStatViewModel>(stat);
				statViewModel.title = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Text>(Child(stat, "title"));
				statViewModel.value = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Text>(Child(stat, "value"));
				// The stat view model is woken before it goes into the array, with its title and
				// value texts already linked.
				statViewModel.CallPostAwake();
				profileViewModel.stats[i] = statViewModel;
			}
			// The third argument becomes the label's text as it stands; the second names the child
			// object.
			profileViewModel.relationshipSuccess = SuccessLevel(content, "relationship", "Отношения");
			profileViewModel.careerSuccess = SuccessLevel(content, "career", "Карьера");
			UnityEngine.GameObject stars = Child(content, "stars");
			// Five star images, built like the stats: each is a new sibling named "star", kept by
			// its index.
			profileViewModel.levelStars = new UnityEngine.UI.Image[5];
			for (int i = 0; i < profileViewModel.levelStars.Length; i++)
			{
				profileViewModel.levelStars[i] = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(Child(stars, "star"));
			}
			UnityEngine.GameObject closeButton = Child(content, "closeButton");
			TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(closeButton);
			profileViewModel.closeButton = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Button>(closeButton);
			profileViewModel.characterBase = characterBase;
			profileViewModel.content = content;
			profileViewModel.isModal = true;
			// Anchors spanning 0 to 1 with a zero size delta make the root exactly fill its
			// parent.
			rectTransform.anchorMax = new UnityEngine.Vector2(1f, 1f);
			rectTransform.anchorMin = new UnityEngine.Vector2(0f, 0f);
			rectTransform.sizeDelta = new UnityEngine.Vector2(0f, 0f);
			rectTransform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			// The content panel is built inactive, so nothing of the window shows until it is
			// activated again.
			content.SetActive(false);
			profileViewModel.CallPostAwake();
		}

		/// <summary>
		/// Makes a named child under parent on Unity's UI layer (5) and gives it a RectTransform,
		/// so the anchors set later apply.
		/// </summary>
		static UnityEngine.GameObject Child(UnityEngine.GameObject parent, string name)
		{
			UnityEngine.GameObject child = new UnityEngine.GameObject(name);
			child.layer = 5;
			child.transform.parent = parent.transform;
			TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(child);
			return child;
		}

		/// <summary>
		/// Builds one success row under parent: a child named by name with a SuccessLevelViewModel,
		/// whose slider and title text sit on two children of their own; title is written into the
		/// text at once.
		/// </summary>
		static Zallanex.ViewModels.SuccessLevelViewModel SuccessLevel(UnityEngine.GameObject parent, string name, string title)
		{
			UnityEngine.GameObject level = Child(parent, name);
			Zallanex.ViewModels.SuccessLevelViewModel successLevelViewModel = TalriTec.Utils.GameObjectUtils.GetOrSet<Zallanex.ViewModels.SuccessLevelViewModel>(level);
			successLevelViewModel.progressbar = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Slider>(Child(level, "progressbar"));
			successLevelViewModel.levelTitle = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Text>(Child(level, "levelTitle"));
			successLevelViewModel.levelTitle.text = title;
			return successLevelViewModel;
		}
	}
}
