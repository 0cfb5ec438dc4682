// Replacement for the Edy's Vehicle Physics asset-store package: the car's driving component.
using UnityEngine;

namespace EVP
{
    public class VehicleController : MonoBehaviour
    {
    }
}
