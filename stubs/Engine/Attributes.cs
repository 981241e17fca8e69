// Stand-in for the Unity engine: the editor and serialization attributes the scripts use (markers only; SerializeField is honoured by Instantiate).
using System;

namespace UnityEngine {
    public sealed class HideInInspector : Attribute { }

    public sealed class SerializeField : Attribute { }

    public sealed class ContextMenu : Attribute {
        public ContextMenu(string itemName) { }
    }
}
