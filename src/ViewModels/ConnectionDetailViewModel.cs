/*
 * Holds one selected Connection for a detail page and uses its ConnectionName as the page title;
 * when no connection is given, both stay null.
 */
using System;
using ElveLor.MobileSetup.Helpers;
using ElveLor.MobileSetup.Models;
using ElveLor.MobileSetup.Services;
using Xamarin.Forms;

namespace ElveLor.MobileSetup.ViewModels
{
    public class ConnectionDetailViewModel :  BaseViewModel
    {


        public Connection Connection { get; set; }
        public ConnectionDetailViewModel(Connection connection = null)
        {
            Title = connection?.ConnectionName;
            Connection = connection;
        }

        void Button_Clicked(object sender, EventArgs args) {
        }
    }
}
