/*
 * Component with empty Start and Update, so attaching it has no effect.
 */
using UnityEngine;

public class SelfCarFactory : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
