using UnityEngine;

public partial class ObjectLayerManager : ManagedBehaviour<ObjectLayer>
{
}
