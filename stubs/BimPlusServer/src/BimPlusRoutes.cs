// Part of the stand-in for the remote BIM server: the HTTP routes the client calls, mapped onto the store.
using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BimPlusServer
{
    /// <summary>
    /// Every route but signing in needs "Authorization: BimPlus &lt;token&gt;" (else 401); a team
    /// slug other than the server's gives 404, so does an id it does not hold.
    /// </summary>
    internal static class BimPlusRoutes
    {
        public static void Map(WebApplication app, BimPlusStore store)
        {
            app.Use(async (context, next) =>
            {
                var signingIn = HttpMethods.IsPost(context.Request.Method) && context.Request.Path.Equals("/v2/authorize", StringComparison.OrdinalIgnoreCase);
                if (!signingIn && !store.IsSignedIn(Token(context.Request)))
                {
                    context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                    return;
                }

                await next(context);
            });

            app.MapPost("/v2/authorize", async (HttpRequest request) => Answer(store.Authorize(await Body(request)), StatusCodes.Status401Unauthorized));
            app.MapDelete("/v2/authorize", (HttpRequest request) =>
            {
                store.LogOut(Token(request));
                return Results.NoContent();
            });
            app.MapGet("/v2/teams", () => Answer(store.Teams()));

            var team = app.MapGroup("/v2/{t}").AddEndpointFilter(async (context, next) =>
                string.Equals((string)context.HttpContext.Request.RouteValues["t"], store.TeamSlug, StringComparison.OrdinalIgnoreCase) ? await next(context) : Results.NotFound());

            team.MapGet("/projects", () => Answer(store.Projects()));
            team.MapPost("/projects", async (HttpRequest request) => Answer(store.CreateProject(await Body(request))));
            team.MapGet("/projects/{id:guid}", (Guid id) => Answer(store.Project(id)));
            team.MapGet("/projects/{id:guid}/divisions", (Guid id) => Answer(store.Divisions(id)));
            team.MapPost("/projects/{id:guid}/divisions", async (Guid id, HttpRequest request) => Answer(store.CreateDivision(id, await Body(request))));
            // Nothing is converted here: the route only checks that the project exists and answers
            // 200, where the real bim+ server converts the project's geometry.
            team.MapPost("/projects/{id:guid}/convertgeometry", (Guid id) => store.Project(id) == null ? Results.NotFound() : Results.Ok());

            team.MapGet("/divisions/{id:guid}", (Guid id) => Answer(store.Division(id)));
            team.MapDelete("/divisions/{id:guid}", (Guid id) => store.DeleteDivision(id) ? Results.NoContent() : Results.NotFound());
            team.MapGet("/divisions/{id:guid}/revisions", (Guid id) => Answer(store.Revisions(id)));
            team.MapPost("/divisions/{id:guid}/revisions", async (Guid id, HttpRequest request) => Answer(store.CreateRevision(id, await Body(request))));

            team.MapPost("/objects", async (HttpRequest request) => Answer(store.CreateObject(await Body(request)), StatusCodes.Status409Conflict));
            team.MapPut("/objects/Alter", async (HttpRequest request) =>
            {
                var body = await Body(request);
                return Answer(store.UpdateObject(ObjectTree.IdOf(body, "id") ?? Guid.Empty, body));
            });
            // One object, or with "type=" / "layer=" the elements below it.
            team.MapGet("/objects/{id:guid}", (Guid id, HttpRequest request) =>
                request.Query.ContainsKey("type") || request.Query.ContainsKey("layer")
                    ? Answer(store.GetObjects(id, Revision(request), Query(request, "type"), Query(request, "layer")))
                    : Answer(store.GetObject(id, Revision(request), Flag(request, "children"))));
            team.MapPut("/objects/{id:guid}", async (Guid id, HttpRequest request) => Answer(store.UpdateObject(id, await Body(request))));
            team.MapDelete("/objects/{id:guid}", (Guid id) => store.DeleteObject(id) ? Results.NoContent() : Results.NotFound());
            team.MapGet("/objects/{id:guid}/topology", (Guid id, HttpRequest request) => Answer(store.Topology(id, Revision(request), Flag(request, "hideElements"))));
            team.MapGet("/objects/{id:guid}/geometries/polyeder", (Guid id, HttpRequest request) =>
                Answer(store.Geometries(id, Revision(request), Guid.TryParse(Query(request, "elementTypeId"), out var elementType) ? elementType : (Guid?)null)));
            team.MapGet("/objects/{id:guid}/attributes/{attributeId:guid}", (Guid id, Guid attributeId, HttpRequest request) =>
                Answer(store.AttributeValues(id, attributeId, Flag(request, "children"), Revision(request))));

            team.MapGet("/freeattributes", () => Answer(store.FreeAttributes()));
            team.MapPost("/freeattributes", async (HttpRequest request) =>
            {
                var body = await Body(request);
                return Answer(store.SaveFreeAttribute(ObjectTree.IdOf(body, "id") ?? Guid.NewGuid(), body, false), StatusCodes.Status409Conflict);
            });
            team.MapPut("/freeattributes/{id:guid}", async (Guid id, HttpRequest request) => Answer(store.SaveFreeAttribute(id, await Body(request), true)));
        }

        private static IResult Answer(JToken answer, int statusWhenNone = StatusCodes.Status404NotFound)
        {
            return answer == null ? Results.StatusCode(statusWhenNone) : Results.Text(answer.ToString(Formatting.None), "application/json");
        }

        private static async Task<JObject> Body(HttpRequest request)
        {
            var text = await new StreamReader(request.Body).ReadToEndAsync();
            using (var reader = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None })
            {
                return string.IsNullOrWhiteSpace(text) ? new JObject() : JToken.Load(reader) as JObject ?? new JObject();
            }
        }

        private static string Token(HttpRequest request)
        {
            var header = request.Headers.Authorization.ToString();
            return header.StartsWith("BimPlus ", StringComparison.OrdinalIgnoreCase) ? header.Substring("BimPlus ".Length).Trim() : null;
        }

        private static string Query(HttpRequest request, string name)
        {
            return request.Query.TryGetValue(name, out var value) ? value.ToString() : null;
        }

        private static int? Revision(HttpRequest request)
        {
            return int.TryParse(Query(request, "revision"), out var revision) ? revision : (int?)null;
        }

        private static bool Flag(HttpRequest request, string name)
        {
            return string.Equals(Query(request, name), "true", StringComparison.OrdinalIgnoreCase);
        }
    }
}
