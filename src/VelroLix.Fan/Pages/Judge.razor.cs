/*
 * Lets a fan score an event: the event is loaded by the route's code, a JavaScript slider reports
 * its position through a .NET reference, and each report updates the vote. Submitting posts the
 * score, then shows a Loading modal that counts down from the event's voting time. Dispose
 * releases the reference the script holds.
 */
using Blazored.Modal;
using Blazored.Modal.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using VelroLix.Fan.HttpClients;
using VelroLix.Fan.Shared;
using System;
using System.Globalization;
using System.Threading.Tasks;
using EventModel = VelroLix.Shared.Event;
using EventVoteModel = VelroLix.Shared.EventVote;

namespace VelroLix.Fan.Pages
{
    public partial class Judge : IDisposable
    {
        [Parameter]
        public string EventCode { get; set; }

        [Inject]
        private IJSRuntime JSRuntime { get; set; }

        [Inject]
        private EventVotesHttpClient EventVotesHttpClient { get; set; }

        [Inject]
        private EventsHttpClient EventsHttpClient { get; set; }

        [CascadingParameter] public IModalService Modal { get; set; }

        /// <summary>
        /// Default score, submitted as is if the slider never reports a value.
        /// </summary>
        private double vote = 5;
        private int minPossibleScore = 0;
        private int maxPossibleScore = 10;
        private EventModel eventToVote;
        private DotNetObjectReference<Judge> sliderReference;

        protected override async Task OnInitializedAsync()
        {
            eventToVote = await EventsHttpClient.GetEventByEventCodeAsync(EventCode);

            // The script keeps this reference so it can call PassedData.
            sliderReference = DotNetObjectReference.Create(this);
            await JSRuntime.InvokeVoidAsync("slider", sliderReference);
        }

        private async Task OnSubmitVote()
        {
            // An unknown event code leaves nothing to vote on.
            if (eventToVote == null)
            {
                return;
            }

            // The score is posted only when it falls within 0–10. The countdown is shown either
            // way, unless the service refuses the vote, which can then be submitted again.
            if ((decimal)vote >= minPossibleScore && (decimal)vote <= maxPossibleScore)
            {
                EventVoteModel eventVote = new EventVoteModel
                {
                    EventId = eventToVote.Id,
                    Score = (decimal)vote
                };

                var res = await EventVotesHttpClient.PostEventVoteAsync(eventVote);
                if (res == null)
                {
                    return;
                }
            }

            await ShowLoading();
        }

        /// <summary>
        /// Expects eventToVote to be set, which OnSubmitVote checks first. With no close button and
        /// no background cancel, the user cannot dismiss the modal, and awaiting Result keeps the
        /// caller waiting until it closes.
        /// </summary>
        private async Task ShowLoading()
        {
            var pm = new ModalParameters();
            pm.Add(nameof(Loading.StartCount), eventToVote.VotingTime);

            var options = new ModalOptions()
            {
                HideCloseButton = true,
                HideHeader = true,
                DisableBackgroundCancel = true,
                Animation = ModalAnimation.FadeInOut(duration: 1)
            };
            var messageForm = Modal.Show<Loading>(title: null, options: options, parameters: pm);

            await messageForm.Result;
        }

        [JSInvokable]
        public Task PassedData(string result)
        {
            var value = result;

            // Values that already have a period, or are a single digit such as "5", are parsed as
            // they are; the others get the period restored.
            if (!value.Contains(".") && value.Length > 1)
            {
                value = FormatStringValue(value);
            }

            // Invariant culture makes "." the decimal separator whatever the browser's locale.
            vote = double.Parse(value, CultureInfo.InvariantCulture);
            // The call arrives from JavaScript rather than a Blazor event, so the page must be
            // told to re-render.
            StateHasChanged();

            return Task.CompletedTask;
        }

        /// <summary>
        /// The slider sends a string without the ".",
        /// so 3.50 would be sent as 350, so insert the period back into the string
        /// </summary>
        private string FormatStringValue(string value)
        {
            // "350" becomes "3.50", while "1000" starts with 1 and becomes "10.00"; other values
            // of four or more digits keep one leading digit before the period.
            if (value.Length < 4)
            {
                value = value.Insert(1, ".");
            }
            else if (value.StartsWith('1'))
            {
                value = value.Insert(2, ".");
            }
            else
            {
                value = value.Insert(1, ".");
            }

            return value;
        }

        /// <summary>
        /// The reference is null if initialization stopped before it was created.
        /// </summary>
        public void Dispose()
            => sliderReference?.Dispose();
    }
}
