/*
 * Holds the script-callable objects (Impact, Value, Generic, Condition) and the trigger registry,
 * all supplied by Ninject through the constructor.
 */
using Ninject;
using UnityEngine;
using Zallanex.DataLayer.Persistence;
using Zallanex.DataLayer.Amf;
using TalriTec.JsTree;

namespace Zallanex.DataLayer.JsTree
{
    public class JsTreeContext
    {
        private Impact impact_;
        private Value value_;
        private Generic generic_;
        private ITriggerRegistry triggers_;
        private Condition condition_;

        /// <summary>
        /// Only Impact, Value and Condition have public properties; generic_ and triggers_ are
        /// stored but not exposed here.
        /// </summary>
        [Inject]
        JsTreeContext(Impact impact, Value value, Generic generic, Condition condition,  ITriggerRegistry triggers)
        {
           generic_ = generic;
           impact_ = impact;
           value_ = value;
           triggers_ = triggers;
           condition_ = condition;
        }
        
        /// <summary>
        /// The setters let callers replace an object after construction.
        /// </summary>
        public Impact Impact_
        {
            get { return impact_; }
            set{ impact_ = value; }
        }
        public Value Value_
        {
            get {return value_; }
            set{ value_ = value; }
        }

        public Condition Condition
        {
            get { return condition_; }
            set{ condition_ = value; }
        }
    }    
}
