// Stand-ins for the level serializer library's marker types: the attribute that keeps a member
// out of a save, and the components that mark objects made at run time.
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class DoNotSerialize : Attribute { }

public class SaveAndReload : MonoBehaviour { }

public class EmptyObjectIdentifier : MonoBehaviour { }

public class ColorMe : MonoBehaviour { }
