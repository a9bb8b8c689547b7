/*
 * Drives the setup wizard through a simulated phone session and checks each step's result. Each
 * test creates a PhoneSession, taps controls by their label or image name, and then asserts which
 * page is on top, what the screen renders, which alerts were written to the output, and which
 * requests the valve recorded. The tests cover choosing a brand, moving back and on between steps,
 * the alert shown before the phone has joined the valve, and a failed scan. They also cover
 * joining secured and open networks in both the text and the JSON form, and the final page's close
 * and restart buttons.
 */
using System.Linq;
using System.Threading;
using ElveLor.MobileSetup.Views;
using Xunit;

namespace ElveLor.MobileSetup.Tests
{
    public class WizardTests
    {
        [Fact]
        public void StartShowsTheBrandChoice()
        {
            using var s = new PhoneSession();

            Assert.IsType<HomePage>(s.Top);
            Assert.Contains("Choose your brand", s.Screen.Render());
        }

        [Fact]
        public void EvolveLogoOpensStepOneWhoseButtonsLeadBackAndOn()
        {
            using var s = new PhoneSession();

            s.Tap("Evolve.png");
            Assert.IsType<EvolveStepOnePage>(s.Top);
            // IsEvolve is read through the App type rather than through the session, so its value
            // is shared between sessions; tapping a brand logo sets it.
            Assert.True(App.IsEvolve);
            s.Tap("BACK");
            Assert.IsType<HomePage>(s.Top);

            s.Tap("Evolve.png");
            s.Tap("NEXT");
            Assert.IsType<EvolveStepTwoPage>(s.Top);
            s.Tap("BACK");
            Assert.IsType<EvolveStepOnePage>(s.Top);
        }

        [Fact]
        public void WaterCareAndJalroTixLogosOpenWaterCareStepOne()
        {
            using var s = new PhoneSession();

            s.Tap("JalroTix_Logo.png");
            Assert.IsType<WaterCareStepOnePage>(s.Top);
            s.Tap("BACK");
            Assert.IsType<HomePage>(s.Top);

            // Setting the flag to true first means the assertion below proves the WaterCare tap
            // clears it, not merely that it kept a false value.
            App.IsEvolve = true;
            s.Tap("WaterCare.png");
            Assert.IsType<WaterCareStepOnePage>(s.Top);
            Assert.False(App.IsEvolve);
            // Both brands lead to the same step-two page, and its BACK returns to the step one
            // that opened it.
            s.Tap("NEXT");
            Assert.IsType<EvolveStepTwoPage>(s.Top);
            s.Tap("BACK");
            Assert.IsType<WaterCareStepOnePage>(s.Top);
        }

        [Fact]
        public void StepTwoNextAlertsUntilThePhoneJoinedTheValve()
        {
            using var s = new PhoneSession();
            s.Tap("Evolve.png");
            s.Tap("NEXT");

            // This button's label is "Next", unlike the "NEXT" of step one. Tapped before WiFi
            // Settings, it must leave step two on top and only write the alert.
            s.Tap("Next");
            Assert.IsType<EvolveStepTwoPage>(s.Top);
            Assert.Contains("Prior to hitting next, you must first connect to your valve", s.Output.ToString());

            // Only after WiFi Settings has been tapped does Next reach the network list, which
            // here includes HomeNet from the session's default networks.
            s.Tap("WiFi Settings");
            s.Tap("Next");
            Assert.IsType<ConnectionsPage>(s.Top);
            Assert.Contains("HomeNet", s.Screen.Render());
            s.Tap("BACK");
            Assert.IsType<EvolveStepTwoPage>(s.Top);
        }

        [Fact]
        public void StepTwoNextShowsAScanErrorsOwnMessage()
        {
            // An empty networks value makes the scan fail. The alert then carries that error's own
            // text, and the wizard stays on step two.
            using var s = new PhoneSession(networks: "");
            s.Tap("Evolve.png");
            s.Tap("NEXT");
            s.Tap("WiFi Settings");

            s.Tap("Next");

            Assert.IsType<EvolveStepTwoPage>(s.Top);
            Assert.Contains("[alert] Alert: There are no connections found. [OK]", s.Output.ToString());
        }

        [Fact]
        public void JoiningASecuredTextNetworkSendsItsPasswordThenShowsStepFive()
        {
            using var s = new PhoneSession();
            s.WalkToNetworkList();

            s.Tap("HomeNet");
            Assert.IsType<ConnectionDetailPage>(s.Top);
            s.Do("type", "(Password)", "secret pass");
            s.Tap("CONNECT");

            // In the text form the join is a GET query, and the space in the password is sent as
            // '+'.
            Assert.Equal("GET /connect?as0=HomeNet&at0=4194308&ap0=secret+pass", s.Valve.Requests.Last());
            Assert.IsType<StepFivePage>(s.Top);
        }

        [Fact]
        public void AnOpenTextNetworkHasNoPasswordBoxAndSendsNone()
        {
            using var s = new PhoneSession();
            s.WalkToNetworkList();

            s.Tap("Cafe-Guest");
            Assert.DoesNotContain("(Password)", s.Screen.Render());
            s.Tap("BACK");
            Assert.IsType<ConnectionsPage>(s.Top);

            s.Tap("Cafe-Guest");
            s.Tap("CONNECT");
            // An open network sends at0 as 0 and an empty ap0.
            Assert.Equal("GET /connect?as0=Cafe-Guest&at0=0&ap0=", s.Valve.Requests.Last());
        }

        [Fact]
        public void AnOpenJsonNetworkIsJoinedWithAnEmptyPassword()
        {
            // Passing ".json" and JsonNetworks puts the valve in its JSON form, where a join is
            // posted to /rpc/Config.Set.
            using var s = new PhoneSession(".json", ValveStart.JsonNetworks);
            s.WalkToNetworkList();

            s.Tap("Lobby");
            s.Tap("CONNECT");

            Assert.IsType<StepFivePage>(s.Top);
            // One request is recorded before the join, so Config.Set is at index 1. An open
            // network still sends an empty "pass".
            Assert.Equal("POST /rpc/Config.Set {\"config\":{\"wifi\":{\"ap\":{\"enable\":false},\"sta\":{\"enable\":true,\"ssid\":\"Lobby\",\"pass\":\"\"}}}}", s.Valve.Requests[1]);
        }

        [Fact]
        public void JoiningAJsonNetworkSetsThenSavesTheConfigThenShowsStepFive()
        {
            using var s = new PhoneSession(".json", ValveStart.JsonNetworks);
            s.WalkToNetworkList();

            s.Tap("Office");
            s.Do("type", "(Password)", "secret");
            s.Tap("CONNECT");

            Assert.IsType<StepFivePage>(s.Top);
            // Config.Save can arrive after StepFivePage is shown, so the test waits up to 5000 ms
            // for three requests. Skip(1) then drops the one made before the join.
            Assert.True(SpinWait.SpinUntil(() => s.Valve.Requests.Count == 3, 5000));
            Assert.Equal(new[] {
                "POST /rpc/Config.Set {\"config\":{\"wifi\":{\"ap\":{\"enable\":false},\"sta\":{\"enable\":true,\"ssid\":\"Office\",\"pass\":\"secret\"}}}}",
                "POST /rpc/Config.Save {\"reboot\":true}" }, s.Valve.Requests.Skip(1));
        }

        [Fact]
        public void StepFiveClosesTheAppOrStartsAgain()
        {
            using var s = new PhoneSession();
            // Setting MainPage directly reaches the last step without walking the wizard.
            s.App.MainPage = new StepFivePage();

            s.Tap("COMPLETE / CLOSE");
            Assert.True(s.Phone.Closed);

            // The same session stays usable after closing, and TRY AGAIN starts over at the brand
            // choice.
            s.Tap("TRY AGAIN");
            Assert.IsType<HomePage>(s.Top);
        }
    }
}
