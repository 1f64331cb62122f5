// Stands in for the Blazored.Modal package: the members that the Fan app calls.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Blazored.Modal.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;

namespace Blazored.Modal
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddBlazoredModal(this IServiceCollection services)
            => services.AddScoped<IModalService, ModalService>();
    }

    /// <summary>
    /// Parameter values by name, handed to the shown component.
    /// </summary>
    public class ModalParameters : Dictionary<string, object>
    {
    }

    /// <summary>
    /// The stand-in draws no header, no close button and no background to click, so a shown
    /// component closes only through its BlazoredModalInstance, whatever these say.
    /// </summary>
    public class ModalOptions
    {
        public bool HideCloseButton { get; set; }

        public bool HideHeader { get; set; }

        public bool DisableBackgroundCancel { get; set; }

        public ModalAnimation Animation { get; set; }
    }

    public class ModalAnimation
    {
        public double Duration { get; private set; }

        public static ModalAnimation FadeInOut(double duration) => new ModalAnimation { Duration = duration };
    }
}

namespace Blazored.Modal.Services
{
    public interface IModalService
    {
        IModalReference Show<T>(string title, ModalParameters parameters, ModalOptions options) where T : IComponent;
    }

    public interface IModalReference
    {
        Task<ModalResult> Result { get; }
    }

    public class ModalResult
    {
        public object Data { get; private set; }

        public static ModalResult Ok<T>(T result) => new ModalResult { Data = result };
    }

    public class ModalReference : IModalReference
    {
        private readonly TaskCompletionSource<ModalResult> result = new TaskCompletionSource<ModalResult>();
        private readonly ModalService service;

        internal ModalReference(ModalService service, Type componentType, ModalParameters parameters)
        {
            this.service = service;
            ComponentType = componentType;
            Parameters = parameters;
        }

        public Type ComponentType { get; }

        public ModalParameters Parameters { get; }

        public Task<ModalResult> Result => result.Task;

        internal void Close(ModalResult modalResult)
        {
            service.Shown.Remove(this);
            service.Changed?.Invoke();
            result.TrySetResult(modalResult);
        }
    }

    /// <summary>
    /// Keeps the shown modals in order; CascadingBlazoredModal draws them and redraws on Changed.
    /// </summary>
    public class ModalService : IModalService
    {
        internal List<ModalReference> Shown { get; } = new List<ModalReference>();

        internal Action Changed;

        public IModalReference Show<T>(string title, ModalParameters parameters, ModalOptions options) where T : IComponent
        {
            var reference = new ModalReference(this, typeof(T), parameters);
            Shown.Add(reference);
            Changed?.Invoke();
            return reference;
        }
    }
}
