// Replacement for the minimap asset-store package: the minimap's drawing.
using UnityEngine;

public class GUIManager : MonoBehaviour
{
}
