// Replacement for the Invector Third Person Controller asset-store package: the motor's time scale and movement lock.
namespace Invector.CharacterController
{
    public class vThirdPersonMotor : vCharacter
    {
        public float timeScale = 1f;
        public bool LockMovement;
    }
}
