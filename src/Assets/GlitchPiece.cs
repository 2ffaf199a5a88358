/*
 * Declares an empty component with no fields or messages, so attaching it changes nothing.
 */
using UnityEngine;

public class GlitchPiece : MonoBehaviour
{
}
