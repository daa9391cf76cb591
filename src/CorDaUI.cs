/*
 * In Awake, copies the inspector flag into the static ehModerna and stores the matching colour in
 * the static corUIAplicada. It then paints the main camera's background with that colour, which
 * SetCorUICamera can reapply later.
 */
using UnityEngine;

public class CorDaUI : MonoBehaviour
{
    public static bool ehModerna = false;
    public bool setModerna = false;
    public static Color corUIAplicada;
    public Color corClassica;
    public Color corModerna;
    void Awake()
    {
        ehModerna = setModerna;
        if (ehModerna)
        {
            corUIAplicada = corModerna;
        }
        else
        {
            corUIAplicada = corClassica;
        }

        SetCorUICamera();
    }

    public static void SetCorUICamera()
    {
        Camera.main.backgroundColor = corUIAplicada;
    }
}
