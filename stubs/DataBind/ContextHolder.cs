// Stand-in for Data Bind for Unity's ContextHolder: the scene object that creates and holds a view's context.
using System;
using UnityEngine;

namespace Slash.Unity.DataBind.Core.Presentation
{
    public class ContextHolder : MonoBehaviour
    {
        // The context's type name, as the scene stores it.
        public string ContextType;

        public bool CreateContext;

        public object Context { get; set; }

        private void Awake()
        {
            if (Context == null && CreateContext && ContextType != null)
            {
                Context = Activator.CreateInstance(Type.GetType(ContextType, true));
            }
        }
    }
}
