/*
 * A Unity component that holds a single public string field and has no behaviour.
 */
using UnityEngine;

public class GenClassTag : MonoBehaviour
{
    public string somethingToRememberMeBy;
}
