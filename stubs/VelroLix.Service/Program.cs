// Stands in for the voting service that the Fan app calls at its Services:VelroLix setting: it
// answers events from events.json and keeps the votes in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using VelroLix.Shared;

namespace VelroLix.Service
{
    public class Program
    {
        public static void Main(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Services.AddCors();
            var app = builder.Build();
            // The app is served from another port.
            app.UseCors(policy => policy.AllowAnyOrigin().AllowAnyHeader().AllowAnyMethod());

            var events = JsonSerializer.Deserialize<List<Event>>(
                File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "events.json")), JsonSerializerOptions.Web);
            var votes = new List<EventVote>();

            app.MapGet("/api/events/{id:int}", (int id) => Answer(events.FirstOrDefault(e => e.Id == id)));

            // The app's code box shows what is typed in upper case, so "abc" means "ABC".
            app.MapGet("/api/events/code/{code}", (string code) =>
                Answer(events.FirstOrDefault(e => string.Equals(e.Code, code, StringComparison.OrdinalIgnoreCase))));

            app.MapPost("/api/eventVotes", (EventVote vote, ILogger<Program> logger) =>
            {
                if (!events.Any(e => e.Id == vote.EventId))
                {
                    return Results.NotFound();
                }

                lock (votes)
                {
                    votes.Add(vote);
                    logger.LogInformation("Vote {Score} for event {EventId}; {Count} votes for it so far",
                        vote.Score, vote.EventId, votes.Count(v => v.EventId == vote.EventId));
                }

                return Results.Created("/api/eventVotes", vote);
            });

            app.Run();
        }

        private static IResult Answer(Event selectedEvent)
            => selectedEvent == null ? Results.NotFound() : Results.Ok(selectedEvent);
    }
}
