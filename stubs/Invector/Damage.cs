// Replacement for the Invector Third Person Controller asset-store package: the damage type.
public class Damage
{
}
