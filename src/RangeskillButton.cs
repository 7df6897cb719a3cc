/*
 * When OnClick runs, it passes the inspector-set skill and plusminus strings to UpdateSkill on
 * peli.
 */
using UnityEngine;

public class RangeskillButton : MonoBehaviour
{
    [SerializeField]
    private Range peli;
    [SerializeField]
    private string skill;
    [SerializeField]
    private string plusminus;
    private void OnClick()
    {
        peli.UpdateSkill(skill, plusminus);
    }
}
