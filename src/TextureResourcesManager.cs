/*
 * Keeps an array of materials that grows one entry at a time and can be searched by name.
 */
using System.Collections;
using UnityEngine;

public class TextureResourcesManager : MonoBehaviour
{
    public Material[] lstMaterials;

    public void addMaterial(Material newMaterial)
    {

        // The materials are copied, the new one is appended, and the array is rebuilt, so the new
        // material is always last and no duplicate check is made.
        ArrayList auxLst = new ArrayList();

        for (int i = 0; i < lstMaterials.Length; i++)
        {
            auxLst.Add(lstMaterials[i]);
        }
        auxLst.Add(newMaterial);

        lstMaterials = new Material[auxLst.Count];

        for (int i = 0; i < auxLst.Count; i++)
        {
            lstMaterials[i] = (Material)auxLst[i];
        }

    }

    public bool chackIfAlreadyExists(Material material) {

        bool alreadyExists = false;

        if (lstMaterials == null  || lstMaterials.Length == 0)
        {
            alreadyExists = false;

        }
        else {

            for (int i = 0; i < lstMaterials.Length; i++)
            {
                // A match is a substring match, so a material named Metal is found in Metal_Old; a
                // null or empty array gives false.
                if (lstMaterials[i].name.IndexOf(material.name) >= 0)
                {
                    alreadyExists = true;
                    break;
                }

            }

        }

        return alreadyExists;


    }


}
