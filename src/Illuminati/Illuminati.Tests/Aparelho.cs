/*
 * Base of the xUnit tests. Its constructor resets Device, so each test starts on a blank device.
 * Its helpers open a screen by sending Device.StartActivity an intent with the URL extra, then
 * read back the top WebView and what the app asked of the device. Parallel runs are turned off
 * because Device keeps static state shared by every test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android;
using Android.Content;
using Android.Webkit;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Illuminati.Tests
{
    //cada teste comeca num aparelho novo, e abre as telas como o app abre
    public abstract class Aparelho
    {
        protected const string Site = "http://app.condominio.example/";

        protected Aparelho()
        {
            Device.Reset();
        }

        protected static WebView Abrir(Type tela, string url = null)
        {
            Device.StartActivity(new Intent(null, tela).PutExtra("URL", url));
            return WebDoTopo;
        }

        protected static WebView WebDoTopo => Device.Top.FindViewById<WebView>(Resource.Id.webapp);

        protected static Intent[] Intents => Device.Asked.OfType<Intent>().ToArray();

        /// <summary>
        /// Null where an intent has no data, so each position still lines up with Intents.
        /// </summary>
        protected static string[] Links => Intents.Select(i => i.Data?.ToString()).ToArray();

        protected static (Intent Intent, int Codigo)[] ParaResultado => Device.Asked.OfType<(Intent, int)>().ToArray();

        //o input de arquivo da pagina
        protected class Entrada : IValueCallback
        {
            public List<object> Valores = new List<object>();

            public void OnReceiveValue(object value) => Valores.Add(value);
        }
    }
}
