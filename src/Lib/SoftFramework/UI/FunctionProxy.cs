using System;
using System.Collections;
using System.Web.UI;
using Prisavia.Common.Domain;
using Prisavia.Common.Surface;
using Prisavia.Ormapping;

namespace Prisavia.Common.UI
{
    /// <summary>Runs facade work for a page: each call in one transaction.</summary>
    public class BaseProxy
    {
        public T Execute<T>(Func<EntityFacade, T> work)
        {
            return Db.InTransaction(() => work(new EntityFacade()));
        }

        public void Execute(Action work)
        {
            Db.InTransaction(work);
        }

        /// <summary>Saves each entity by its HitTestClip.ProcessMode, in one transaction.</summary>
        public void UpdateList(IEnumerable entities)
        {
            Mapper.UpdateList(entities);
        }
    }

    /// <summary>The base of the facade proxies: plugin calls and direct calls.</summary>
    public class FunctionProxy
    {
        private BaseProxy _baseProxy;
        private BaseFactory _baseFactory;

        public ClientInfo Client { get; set; }

        public BaseProxy BaseProxy
        {
            get { return _baseProxy ?? (_baseProxy = new BaseProxy()); }
        }

        public BaseFactory BaseFactory
        {
            get { return _baseFactory ?? (_baseFactory = new BaseFactory()); }
        }
    }

    public static class Extensions
    {
        public static T CallRemote<T>(this Page page, Func<EntityFacade, T> work)
        {
            return new BaseProxy().Execute(work);
        }

        public static void CallRemote(this Page page, Action work)
        {
            new BaseProxy().Execute(work);
        }
    }
}
