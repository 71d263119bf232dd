/*
 * Serializable set of Unity UI references for one list row bound to a CivObj. It covers the row's
 * button and image, name and description texts with modifiers, level panel, purchase button and
 * price, requirement icons and amounts, and player attributes: age, weight, height, overall, level
 * and stars.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class RowData
{
    public GameObject Row;

    public Image RowImage;

    public Button RowButton;

    public CivObj Obj;

    public Text Description;

    public Text DescriptionModifier;

    public Text Name;

    public Text NameModifier;

    public GameObject LevelPanel;

    public Text Level;

    public Image Image;

    public Button PurchaseButton;

    public Text PurchaseValueText;

    /// <summary>
    /// This is a plain int kept alongside the widgets.
    /// </summary>
    public int PurchaseQuantity;

    public GameObject Requirements;

    public Text[] ReqAmounts;

    public Image[] ReqImages;

    public Text AgeTitle;

    public Text AgeValue;

    public Text WeightTitle;

    public Text WeightValue;

    public Text HeightTitle;

    public Text HeightValue;

    public Text OverallTitle;

    public Text OverallValue;

    public Text LevelTitle;

    public Text LevelValue;

    public Image[] Stars;

    public Image PurchaseValueIcon;
}
