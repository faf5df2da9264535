/*
 * Builds a Ninject kernel from MhlNinjectSettings and supplies its own comparer for ranking
 * competing bindings of a service.
 */
using System;
using Ninject;
using Ninject.Planning.Bindings.Resolvers;
using Ninject.Planning.Bindings;
using System.Collections.Generic;

namespace Zallanex.Infrastructure
{
    // this class implements binding precedence logic for Unity platform
    class MhlKernel : StandardKernel
    {
        public MhlKernel(MhlNinjectSettings mhlNinjectSettings) 
            : base(mhlNinjectSettings)
        {
        }

        protected override IComparer<IBinding> GetBindingPrecedenceComparer()
        {
            return new BindingPrecedenceComparer();
        }

        class BindingPrecedenceComparer : IComparer<IBinding>
        {
            #region IComparer implementation

            /// <summary>
            /// Ranks two bindings by testing four predicates in order: non-null, conditional, no
            /// open generic service and explicit. The first predicate on which they differ decides,
            /// returning 1 when x passes it and -1 when y does; if they agree on all four, the
            /// result is 0. Example: when x is conditional and y is not, the result is 1.
            /// </summary>
            public int Compare(IBinding x, IBinding y)
            {
                if (x == y)
                {
                    return 0;
                }

                // Non-null is checked first, so a null binding loses before IsConditional is read
                // on it.
                var predicates = new List<Func<IBinding, bool>>
                    {
                        (b =>  b != null),
                        (b => b.IsConditional),
                        (b => !b.Service.ContainsGenericParameters),
                        (b => !b.IsImplicit),
                    };

                var num = 0;
                foreach (var predicate in predicates)
                {
                    var expr = predicate(x);
                    if (expr != predicate(y))
                    {
                        num = expr ? 1 : -1;
                        break;
                    }
                }
                return num;
            }

            #endregion
        }
    }
}
