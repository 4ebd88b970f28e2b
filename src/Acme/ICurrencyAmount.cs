/*
 * Currency balance that is read through IGetCurrencyAmount and changed by whole amounts.
 */
using Acme.Interfaces;
using UnityEngine;

namespace Acme
{
    public interface ICurrencyAmount : IGetCurrencyAmount
    {
        void Give (int amount);

        void Take (int amount);
    }
}
