/*
 * Manages the cover pieces on the circle. Init places as many pieces as are given, up to
 * coverObjs.Length, at their angles, and Update spins this whole object at a speed taken from the
 * CoverRotation while moving. Speeds cycle on a timer, or with changeOnThrow only through
 * ForceChangeRotation. FadeOut and ShowOneForSec hide or briefly show pieces through DOTween and a
 * coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class CoverControl : MonoBehaviour 
{
    [SerializeField]            
    private GameObject[] coverObjs;

    bool bMove;
    CoverRotation rotation;
    float actTime;
    int currRotIdx;
    int maxRotIdx;
    bool changeOnThrow;

    public void InitOne(float degrees)
    {
        bMove = false;
        coverObjs[0].SetActive(true);
        coverObjs[0].transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, degrees));        
    }

    public void Init(List<Cover> covers, CoverRotation rotation, bool changeOnThrow)
    {
        bMove = false;
        this.rotation = rotation;
        this.changeOnThrow = changeOnThrow;
        transform.rotation = Quaternion.identity;

        for (int i = 0; i < coverObjs.Length; i++)
        {
            if (i < covers.Count)
            {
                coverObjs[i].SetActive(true);
                coverObjs[i].transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, covers[i].degrees));    
                // Alpha is put back to 1 because FadeOut leaves the sprites transparent.
                coverObjs[i].GetComponent<tk2dSprite>().color = Util.SetAlphaColor(coverObjs[i].GetComponent<tk2dSprite>(), 1f);
            }
            else
            {
                coverObjs[i].SetActive(false);
            }
        }
        if (rotation.bRotate)
        {
            currRotIdx = 0;
            // maxRotIdx is the last speed index; it stays 0 when the cover does not rotate, which
            // also turns off timed switching in Update.
            maxRotIdx = rotation.speeds.Count - 1;            
        }
        else
        {
            currRotIdx = 0;
            maxRotIdx = 0;
        }
        actTime = 0f;
    }

    public float FadeOut()
    {
        float ret = 0f;
        for (int i = 0; i < coverObjs.Length; i++)
        {
            if (coverObjs[i].activeSelf)
            {
                // Returns 0.25 if any active piece starts its 0.2 s fade, otherwise 0.
                ret = 0.25f;
                coverObjs[i].GetComponent<tk2dSprite>().DOFade(0f, 0.2f);
            }
        }
        return ret;
    }

    public void ShowOneForSec(float degrees, float time)
    {
        StartCoroutine(ShowOneForSecC(degrees, time));
    }

    /// <summary>
    /// Shows only the first piece at the given angle, then hides it after time seconds.
    /// </summary>
    IEnumerator ShowOneForSecC(float degrees, float time)
    {
        coverObjs[0].SetActive(true);
        coverObjs[0].transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, degrees));
        yield return new WaitForSeconds(time);
        coverObjs[0].SetActive(false);
    }

    public void SetMove(bool val)
    {
        bMove = val;
    }

    public void ForceChangeRotation()
    {
        if (!rotation.bRotate)
        {
            return;
        }
        ChangeRotation();
    }

    void ChangeRotation()
    {
        currRotIdx++;
        if (currRotIdx > maxRotIdx)
        {
            currRotIdx = 0;
        }        
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing turns until Init has supplied a rotation with bRotate set.
        if (rotation == null)
            return;

        if (!rotation.bRotate)
            return;

        if (bMove)
        {
            transform.Rotate(Vector3.forward * Time.smoothDeltaTime *  rotation.speeds[currRotIdx]);
            if (changeOnThrow)
                return;
            if (maxRotIdx > 0)
            {
                actTime += Time.deltaTime;
                // Leftover time carries into the next speed: a 1 s entry reached at 1.05 s leaves
                // 0.05 s.
                if (actTime >= rotation.times[currRotIdx])
                {
                    actTime -= rotation.times[currRotIdx];
                    ChangeRotation();
                }
            }
        }
    }
}
