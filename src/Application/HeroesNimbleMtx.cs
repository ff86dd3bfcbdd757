/*
 * Adapts the native bridge's microtransaction objects to the game's own interfaces. The factory
 * wraps the bridge's MTX component. The error and transaction wrappers each hold one bridge object
 * and forward every call to it unchanged. The only additions are a cast of the error code and
 * fresh wrappers for nested errors. None of the wrappers caches a value, so each getter reads the
 * bridge object at the moment it is called.
 */
using System;

namespace BravoNor.Application
{
    public class HeroesNimbleMtxFactoryImpl : HeroesNimbleMtxFactory
    {
        public HeroesNimbleMtxFactoryImpl()
        {
        }

        /// <summary>
        /// Builds a new wrapper on every call, around whatever NimbleBridge_MTX.GetComponent()
        /// returns at that moment.
        /// </summary>
        public HeroesNimbleMtxWrapper GetInstance()
        {
            return new HeroesNimbleMtx(NimbleBridge_MTX.GetComponent());
        }
    }

    public class HeroesNimbleErrorWrapper : HeroesNimbleError
    {
        readonly NimbleBridge_Error NimbleBridgeError;

        public HeroesNimbleErrorWrapper(NimbleBridge_Error error)
        {
            NimbleBridgeError = error;
        }

        public bool IsNull()
        {
            return NimbleBridgeError.IsNull();
        }

        public uint GetCode()
        {
            return (uint) NimbleBridgeError.GetCode();
        }

        public string GetReason()
        {
            return NimbleBridgeError.GetReason();
        }

        /// <summary>
        /// Always returns a new wrapper and never null, so a caller walking the cause chain has to
        /// test IsNull on the result rather than compare it with null.
        /// </summary>
        public HeroesNimbleError GetCause()
        {
            return new HeroesNimbleErrorWrapper(NimbleBridgeError.GetCause());
        }

        public string GetDomain()
        {
            return NimbleBridgeError.GetDomain();
        }
    }

    public class HeroesNimbleMtxTransactionWrapper : HeroesNimbleMtxTransaction
    {
        readonly NimbleBridge_MTXTransaction NimbleBridgeMtxTransaction;

        public HeroesNimbleMtxTransactionWrapper(NimbleBridge_MTXTransaction transaction)
        {
            NimbleBridgeMtxTransaction = transaction;
        }

        public string GetTransactionId()
        {
            return NimbleBridgeMtxTransaction.GetTransactionId();
        }

        public string GetItemSku()
        {
            return NimbleBridgeMtxTransaction.GetItemSku();
        }

        public NimbleBridge_MTXTransaction.State GetTransactionState()
        {
            return NimbleBridgeMtxTransaction.GetTransactionState();
        }

        public NimbleBridge_MTXTransaction.Type GetTransactionType()
        {
            return NimbleBridgeMtxTransaction.GetTransactionType();
        }

        public float GetPriceDecimal()
        {
            return NimbleBridgeMtxTransaction.GetPriceDecimal();
        }

        public double GetTimestamp()
        {
            return NimbleBridgeMtxTransaction.GetTimestamp();
        }

        public string GetReceipt()
        {
            return NimbleBridgeMtxTransaction.GetReceipt();
        }

        public string GetAdditionalInfo()
        {
            return NimbleBridgeMtxTransaction.GetAdditionalInfo();
        }

        /// <summary>
        /// Like GetCause, this always returns a new wrapper rather than null, so a null check on
        /// the result never succeeds.
        /// </summary>
        public HeroesNimbleError GetError()
        {
            return new HeroesNimbleErrorWrapper(NimbleBridgeMtxTransaction.GetError());
        }
    }
}
