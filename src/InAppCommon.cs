/*
 * Holds inspector-set data only: a camera and two string lists, product ids and buy-button names,
 * with no methods.
 */
using System.Collections.Generic;
using UnityEngine;

public class InAppCommon : MonoBehaviour
{
    [SerializeField]
    private Camera cameraInApp;
    
    [SerializeField]
    private List<string> idProduct_Lis = new List<string>();
    [SerializeField]
    private List<string> nameButtonBuyItem_Lis = new List<string>();
}
