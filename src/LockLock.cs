/*
 * Toggle holding an open flag and a second isZheng flag, both starting true. SetOpen and
 * OnChangeState have an effect only after SetCanChange(true); once SetJiaJian has been called,
 * isZheng follows every later change to isOpen, set or flipped together with it.
 */
using Assets.Scripts.GDK;
using UnityEngine;
using UnityEngine.UI;


public class LockLock : gdk_base_UI
{
    private bool canChange = false;


    private bool isOpen = true;

    private bool isJiaJian = false;
    private bool isZheng = true;
    public void SetJiaJian(bool bJia)
    {
        isJiaJian = true;
    }

    public void SetCanChange(bool bChange)
    {
        canChange = bChange;
    }

    public void SetOpen(bool bOpen)
    {
        if (canChange)
        {
            isOpen = bOpen;
            if (isJiaJian)
            {
                isZheng = bOpen;
            }
        }
    }

    public bool GetOpen()
    {
        return isOpen;
    }

    public bool GetZheng()
    {
        return isZheng;
    }

    public void OnChangeState()
    {
        if (canChange)
        {
            isOpen = !isOpen;
            if (isJiaJian)
            {
                isZheng = !isZheng;
            }
        }
    }
}
