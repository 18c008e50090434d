/*
 * Marker component for the open-chest view that HomeBox shows and hides.
 */
using UnityEngine;

namespace NorsaRia.Scripts.View.HomeBox
{
    public class OpenHolder : MonoBehaviour
    {
    }
}
