/*
 * Creates the new Unity GameObject named "profile" that this prefab starts from.
 */
namespace Services.GUIGenClass.Prefabs
{
    public partial class GenClassProfile : GenClassTextPrefab
    {
        public override void BuildInitial() {
            gameobject = new UnityEngine.GameObject ("profile");
        }
    }
}
