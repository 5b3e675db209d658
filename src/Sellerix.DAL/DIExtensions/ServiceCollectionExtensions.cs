/*
 * Registers as scoped each concrete class in the calling assembly that is assignable to
 * TInterface, once for every interface it implements that is itself assignable to TInterface.
 */
using System;
using System.Linq;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;

namespace Sellerix.DIExtensions
{
    public static class ServiceCollectionExtensions
    {
        public static void RegisterAllByInterface<TInterface>(this IServiceCollection services)
        {
            // GetCallingAssembly scans the caller's assembly, not this one.
            foreach (Type type in Assembly.GetCallingAssembly().GetTypes().Where(t => t.IsClass && !t.IsAbstract && typeof(TInterface).IsAssignableFrom(t)))
            {
                foreach (Type service in type.GetInterfaces().Where(i => typeof(TInterface).IsAssignableFrom(i)))
                {
                    services.AddScoped(service, type);
                }
            }
        }
    }
}
