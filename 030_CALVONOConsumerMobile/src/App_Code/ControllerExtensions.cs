/*
 * Times repeated controller actions per session: LogExecution stamps the current time under a
 * session key, and a later LogLastExecution with the same key logs the gap when it is one second
 * or less.
 */
using System;
using System.Web;
using System.Web.Mvc;
using CALVONO.Gestor.Dto;
using CALVONO.Common.Extensions;
using Consumer.Utils.Extensions.Logging;



namespace CALVONO.Consumer.Mobile.App_Code
{
    public static class ControllerExtensions
    {
        public static void LogLastExecution(this Controller self, string name, AppUserComanda user)
        {
            System.TimeSpan interval;
            System.DateTime? last;

            last = null;
            object v = self.Session[name];
            if(v != null)
            {
                try
                {
                    last = Convert.ToDateTime(v);
                }
                catch (Exception)
                {
                    return;
                }
            }

            // Nothing is logged when there is no earlier stamp or when the stored value could not
            // be converted.
            if(!last.HasValue)
                return;

            interval = System.DateTime.Now - last.Value;
            // Only quick repeats are logged: a stamp at 10:00:00.000 and a call at 10:00:00.400
            // give ms: 400, while a 1.5 s gap writes nothing.
            if(interval.TotalSeconds <= 1d)
            {
                string linha;
                
                linha = String.Format("Exec {0}: {1} - {2} > ms: {3}", name, user.CodigoContato, user.Nome, interval.TotalMilliseconds);
                if(AppFacade.Logger != null)
                    try
                    {
                        AppFacade.Logger.WriteInfo(linha);
                    }
                    catch (Exception)
                    {
                        ;
                    }
            }
        }

        public static void LogExecution(this Controller self, string name)
        {
            self.Session[name] = System.DateTime.Now;
        }
    
    }
}
