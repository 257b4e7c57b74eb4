/*
 * In Awake, reflection collects the instance methods declared on the runtime type, both non-public
 * and public. Every one tagged FactorySetter is bound to this object as an Action and invoked.
 * Here that installs a VuforiaBehaviourComponentFactory as BehaviourComponentFactory.Instance.
 */
using System;
using System.Linq;
using System.Reflection;
using Vuforia;
using UnityEngine;

namespace Vuforia
{
    // Runs every method marked with FactorySetter to set BehaviourComponentFactory.Instance.
    public class ComponentFactoryStarterBehaviour : MonoBehaviour
    {
        private void Awake()
        {
            // DeclaredOnly limits the search to methods declared on GetType() itself, so a
            // subclass would not pick up methods inherited from this class.
            var methods = GetType().GetMethods(BindingFlags.Instance |
                                               BindingFlags.NonPublic |
                                               BindingFlags.DeclaredOnly).ToList();
            methods.AddRange(GetType().GetMethods(BindingFlags.Instance |
                                                  BindingFlags.Public |
                                                  BindingFlags.DeclaredOnly));

            foreach (var methodInfo in methods)
            {
                foreach (var attr in methodInfo.GetCustomAttributes(true))
                {
                    if (attr is FactorySetter)
                    {
                        // A tagged method must take no parameters and return void to bind as an
                        // Action.
                        var action = Delegate.CreateDelegate(typeof(Action),
                                                             this,
                                                             methodInfo)
                                                             as Action;
                        if (action != null)
                        {
                            action();
                        }
                    }
                }
            }
        }

        #region FACTORY_METHOD_OVERRIDES

        [FactorySetter]
        void SetBehaviourComponentFactory()
        {
            Debug.Log("Setting BehaviourComponentFactory");
            BehaviourComponentFactory.Instance =
                new VuforiaBehaviourComponentFactory();
        }

        #endregion // FACTORY_METHOD_OVERRIDES
    }
}
