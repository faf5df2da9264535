/*
 * Exposes arithmetic, random, variable and time helpers to JsTree scripts under the class name
 * "value". Initialize registers the instance with the injected registry, after which each tagged
 * method is callable by its tag. Variables are stored in the registry, not in this object.
 */
namespace Zallanex.DataLayer.JsTree
{
    using Ninject;
    using UnityEngine;
    using TalriTec.EventModel;
    using TalriTec.JsTree;
    using TalriTec.Threading;
    using TalriTec.Utils;
    using Zallanex.Datalayer;
    using Zallanex.Infrastructure;
    using Zallanex.Events;

    [JsTreeClass("value")]
    public class Value : IInitializable
    {
        private IJsTreeRegistry registry_;
        private IGameLogic gameLogic_;

        [Inject]
        private Value(IGameLogic gameLogic, IJsTreeRegistry registry)
        {
            gameLogic_ = gameLogic;
            registry_ = registry;
        }

        public void Initialize()
        {
            registry_.RegisterJsTreeObject(this);
        }

        [JsTreeMethod("attr")]
        public int JsTreeGetAttributeValue(string attributeCode)
        {
            // Reads the statistic from game logic at call time, so repeated calls can return
            // different values.
            return gameLogic_.GetStatistic(attributeCode).Value;
        }

        [JsTreeMethod("vconst")]
        public double Const(double number)
        {
            return number;
        }

        [JsTreeMethod("mul")]
        public double Multiply(double left, double right)
        {
            return left * right;
        }

        [JsTreeMethod("sub")]
        public double Substract(double left, double right)
        {
            return left - right;
        }

        [JsTreeMethod("randomRangeInt")]
        public int RandomRange(int min, int max)
        {
            // Unity's integer Range excludes max, so randomRangeInt(1, 4) yields 1, 2 or 3. The
            // float overload behind "randomRange" includes both ends.
            return UnityEngine.Random.Range(min, max);
        }

        [JsTreeMethod("getVar")]
        public double GetVariable(string name)
        {
            return registry_.GetVariable(name);
        }

        [JsTreeMethod("setVar")]
        public double SetVariable(string name, double value)
        {
            registry_.SetVariable(name, value);
            // Returning the assigned value lets a script store and use it in one expression.
            return value;
        }

        [JsTreeMethod("addVar")]
        public void AddToVariable(string name, double value)
        {
            registry_.AddToVariable(name, value);
        }

        [JsTreeMethod("randomRange")]
        public double RandomRange(float min, float max)
        {
            return UnityEngine.Random.Range(min, max);
        }

        [JsTreeMethod("time")]
        public double GetAdjustedTimestamp(double adjust)
        {
            // adjust is added in the same units as TimeUtils.GetCurrentTimestamp, so a negative
            // adjust gives an earlier time.
            return TimeUtils.GetCurrentTimestamp() + adjust;
        }
    }
}
