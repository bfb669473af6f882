/*
 * Holds references to two UI Text components, a text and a name.
 */
using UnityEngine;
using UnityEngine.UI;

public class RaidText : MonoBehaviour
{
    public Text m_text;
    public Text m_name;
}
