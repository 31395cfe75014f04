/*
 * Base for scene pieces that differ between keeper and shooter views; the default change does
 * nothing.
 */
using UnityEngine;

public class VariableEnvElement : MonoBehaviour
{
    public void EnvChangeForKeeper ()
    {
        EnvChange (true);
    }
    
    public void EnvChangeForShooter ()
    {
        EnvChange (false);
    }
    
    protected virtual void EnvChange (bool forKeeper)
    {
    }
}
