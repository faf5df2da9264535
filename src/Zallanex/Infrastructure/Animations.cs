/*
 * Maps names to prefab resource paths for GUI animation controllers. Each path sits under the
 * _prefabs/gui root and has no file extension.
 */
namespace Zallanex.Infrastructure
{
    /// <summary>
    /// Field names follow the path after _prefabs/, with each segment's first letter capitalized,
    /// the rest lowercased, and the segments joined. For example,
    /// gui/animations/dialog/Animations/leftBubble gives GuiAnimationsDialogAnimationsLeftbubble,
    /// which keeps the repeated Animations segment.
    /// </summary>
    public static class Animations
    {
        /// <summary>
        /// The fields are public and not readonly, so any code can reassign a path for every later
        /// reader.
        /// </summary>
        public static string GuiAnimationsDialogAnimationsLeftbubble = "_prefabs/gui/animations/dialog/Animations/leftBubble";
        public static string GuiAnimationsDialogAnimationsRightbubble = "_prefabs/gui/animations/dialog/Animations/rightBubble";
        public static string GuiAnimationsIsometricroomAnimationsGreenprogress = "_prefabs/gui/animations/isometricRoom/Animations/greenProgress";
        /// <summary>
        /// Profile controllers sit directly under animations/profile, without the extra Animations
        /// folder that the dialog and isometricRoom entries use.
        /// </summary>
        public static string GuiAnimationsProfileHealbuttoncontroller = "_prefabs/gui/animations/profile/HealButtonController";
        public static string GuiAnimationsProfileInfobuttoncontroller = "_prefabs/gui/animations/profile/InfoButtonController";
        public static string GuiAnimationsProfilePhysicalinfobuttoncontroller = "_prefabs/gui/animations/profile/PhysicalInfoButtonController";
        public static string GuiAnimationsProfileProfilecontroller = "_prefabs/gui/animations/profile/ProfileController";
        public static string GuiAnimationsShopclothShopclothtogglecontroller = "_prefabs/gui/animations/ShopCloth/shopClothToggleController";
        public static string GuiAnimationsSmartphoneApplicationbuttoncontroller = "_prefabs/gui/animations/smartphone/ApplicationButtonController";
        public static string GuiAnimationsSmartphoneSmartphonecontroller = "_prefabs/gui/animations/smartphone/SmartphoneController";
        public static string GuiAnimationsSmartphoneSmartphonerigingcontroller = "_prefabs/gui/animations/smartphone/SmartphoneRigingController";
        /// <summary>
        /// Several controllers live directly under gui rather than under gui/animations, so their
        /// names start with Gui followed by the folder or file.
        /// </summary>
        public static string GuiBackbuttoncontroller = "_prefabs/gui/BackButtonController";
        public static string GuiCharacterswitchwindowSwitchanimationcontroller = "_prefabs/gui/characterSwitchWindow/switchAnimationController";
        public static string GuiCinematicframecontroller = "_prefabs/gui/cinematicFrameController";
        public static string GuiNpcAnimationsNpcquestanimcontroller = "_prefabs/gui/npc/Animations/NpcQuestAnimController";
        public static string GuiQuizGreencontroller = "_prefabs/gui/quiz/GreenController";
        public static string GuiQuizQuiztogglecontroller = "_prefabs/gui/quiz/QuizToggleController";
        public static string GuiQuizRedcontroller = "_prefabs/gui/quiz/RedController";
        public static string GuiTopbarAddcashbuttoncontroller = "_prefabs/gui/topBar/AddCashButtonController";
        public static string GuiTopbarResourcecontroller = "_prefabs/gui/topBar/ResourceController";
    }
}
