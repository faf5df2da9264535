/*
 * Creates a GameObject named quizController, gives it a QuizController component and a
 * RectTransform that fills its parent, then calls the controller's CallPostAwake. BuildInitial
 * must run before BuildHierarchy, because it assigns the gameobject field that BuildHierarchy
 * uses.
 */
using Zallanex.Controllers;
using TalriTec.Utils;


using Services.GUIGenClass;
using Services.GUIGenClass.Prefabs;
using UnityEngine;
using Zallanex;
using UnityEngine.UI;


namespace Services.GUIGenClass.Prefabs{
public class GenClassQuizController : GenClassTextPrefab
{
   
    public GenClassQuizController() 
    {
    }
   

    public override void BuildInitial()
    {
        gameobject = new GameObject("quizController");
    }

    public override void  BuildHierarchy()
    {
        var comp0 = TalriTec.Utils.GameObjectUtils.GetOrSet<Zallanex.Controllers.QuizController>(gameobject);
        
        RectTransform rectTransform0 = TalriTec.Utils.GameObjectUtils.GetOrSet<RectTransform>(gameobject);
        rectTransform0.pivot = new Vector2(0.5f, 0.5f);
        // With anchors at 0 and 1 and zero offsets, the rect stretches to match its parent's size
        // exactly.
        rectTransform0.anchorMax = new Vector2(1f, 1f);
        rectTransform0.anchorMin = new Vector2(0f, 0f);
        rectTransform0.offsetMax = new Vector2(0f, 0f);
        rectTransform0.offsetMin = new Vector2(0f, 0f);
        rectTransform0.sizeDelta = new Vector2(0f, 0f);
        rectTransform0.anchoredPosition = new Vector2(0f, 0f);
        rectTransform0.anchoredPosition3D = new Vector3(0f, 0f, 0f);
        rectTransform0.localScale = new Vector3(1f, 1f, 1f);
    

         // This call comes last, after the component is obtained and the RectTransform is fully
         // set.
         comp0.CallPostAwake();

        



    }



   }
}
