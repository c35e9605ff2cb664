using UnityEngine;

public class EnvironmentSet
{
    public int SetId;
}

public class EnvironmentSetManager : MonoBehaviour
{
    // Singleton
    public static EnvironmentSetManager SharedInstance = null;

    // The set being played; the scene sets it.
    public EnvironmentSet CurrentEnvironmentSet = new EnvironmentSet();

    void Awake()
    {
        SharedInstance = this;
    }
}
