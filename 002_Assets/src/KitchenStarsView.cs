/*
 * Fills the first count child stars and clears the rest. The count is either given directly or
 * mapped from an order difficulty: easy 1, middle 2, hard 3 and any other value 0. Child stars,
 * inactive ones included, are looked up once on the first call.
 */
using Assets.Entities;
using UnityEngine;

public class KitchenStarsView : MonoBehaviour
{
    private KitchenStarView[] _stars;

    public void SetStarsActive(int count)
    {
        if (_stars == null)
        {
            _stars = GetComponentsInChildren<KitchenStarView>(true);                
        }        
        
        // Negative counts clamp to 0, which clears every star; counts above the number of stars
        // fill them all.
        if (count < 0)
        {
            count = 0;
        }

        for (int i = 0; i < _stars.Length; i++)
        {
            _stars[i].SetFilled(i < count);
        }
    }

    public void SetStarsActive(OrderSubtype difficulty)
    {
        int count = 0;
        switch (difficulty)
        {
            case OrderSubtype.ORDER_EASY:
                count = 1;
                break;
            case OrderSubtype.ORDER_MIDDLE:
                count = 2;
                break;
            case OrderSubtype.ORDER_HARD:
                count = 3;
                break;
        }
        SetStarsActive(count);
    }
}
