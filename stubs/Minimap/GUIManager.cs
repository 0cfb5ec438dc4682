// Stand-in for the minimap asset-store package: the minimap's drawing, which is not rebuilt.
using UnityEngine;

public class GUIManager : MonoBehaviour
{
}
