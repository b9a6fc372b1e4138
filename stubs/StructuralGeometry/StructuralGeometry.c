/* Stand-in for the native StructuralGeometry library that 031's NativeMethods calls (not to be had here):
 * collects boundary loops (lines, arcs through three points), meshes them by ear clipping, first loop outer. */
#include <math.h>
#include <stdlib.h>
#include <string.h>

#if defined(_WIN32)
#define SG_EXPORT __declspec(dllexport)
#define SG_CALL __stdcall
#else
#define SG_EXPORT __attribute__((visibility("default")))
#define SG_CALL
#endif

/* Same layout as the C# GeomVertexStruct: int id, then three doubles. */
typedef struct
{
    int id;
    double x;
    double y;
    double z;
} GeomVertexStruct;

typedef struct
{
    double x;
    double y;
    double z;
} Point3;

typedef struct
{
    Point3 *points;
    int count;
    int capacity;
} PointList;

typedef struct
{
    int *items;
    int count;
    int capacity;
} IntList;

enum { KIND_ELEMENT = 0x45324447, KIND_MESH = 0x4d455348 };

typedef struct
{
    int kind;
    PointList *loops;
    int loopCount;
    int loopCapacity;
    PointList current;
} Element2D;

typedef struct
{
    int kind;
    PointList vertices;
    IntList faces;
} MeshCreator;

/* Arcs are cut into segments of at most this angle (10 degrees). */
static const double ArcStep = 3.14159265358979323846 / 18.0;

static void AddPoint(PointList *list, Point3 point)
{
    if (list->count == list->capacity)
    {
        list->capacity = list->capacity ? list->capacity * 2 : 16;
        list->points = (Point3 *) realloc(list->points, sizeof(Point3) * (size_t) list->capacity);
    }
    list->points[list->count++] = point;
}

static void AddInt(IntList *list, int value)
{
    if (list->count == list->capacity)
    {
        list->capacity = list->capacity ? list->capacity * 2 : 16;
        list->items = (int *) realloc(list->items, sizeof(int) * (size_t) list->capacity);
    }
    list->items[list->count++] = value;
}

static Point3 ToPoint(GeomVertexStruct vertex)
{
    Point3 point = { vertex.x, vertex.y, vertex.z };
    return point;
}

static Point3 Sub(Point3 a, Point3 b) { Point3 r = { a.x - b.x, a.y - b.y, a.z - b.z }; return r; }
static Point3 Add(Point3 a, Point3 b) { Point3 r = { a.x + b.x, a.y + b.y, a.z + b.z }; return r; }
static Point3 Scale(Point3 a, double s) { Point3 r = { a.x * s, a.y * s, a.z * s }; return r; }
static double Dot(Point3 a, Point3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
static double Length(Point3 a) { return sqrt(Dot(a, a)); }

static Point3 CrossProduct(Point3 a, Point3 b)
{
    Point3 r = { a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x };
    return r;
}

static int SamePoint(Point3 a, Point3 b)
{
    double size = fmax(1.0, fmax(fabs(a.x), fmax(fabs(a.y), fabs(a.z))));
    return Length(Sub(a, b)) <= 1e-9 * size;
}

/* Appends a point unless it repeats the last one, so consecutive curves share their joint. */
static void AppendToLoop(Element2D *element, Point3 point)
{
    PointList *loop = &element->current;
    if (loop->count == 0 || !SamePoint(loop->points[loop->count - 1], point))
    {
        AddPoint(loop, point);
    }
}

/* ---- triangulation in the plane of the outer loop ---- */

typedef struct
{
    double *x;
    double *y;
    double lengthTolerance;
    double areaTolerance;
} Plane;

static double Cross2(double ax, double ay, double bx, double by, double cx, double cy)
{
    return (bx - ax) * (cy - ay) - (by - ay) * (cx - ax);
}

static double CrossAt(const Plane *plane, int a, int b, int c)
{
    return Cross2(plane->x[a], plane->y[a], plane->x[b], plane->y[b], plane->x[c], plane->y[c]);
}

static int Same2(const Plane *plane, int a, int b)
{
    return fabs(plane->x[a] - plane->x[b]) <= plane->lengthTolerance && fabs(plane->y[a] - plane->y[b]) <= plane->lengthTolerance;
}

static double RingArea(const Plane *plane, const int *ring, int count)
{
    double area = 0;
    for (int i = 0; i < count; i++)
    {
        int a = ring[i];
        int b = ring[(i + 1) % count];
        area += plane->x[a] * plane->y[b] - plane->x[b] * plane->y[a];
    }
    return area / 2;
}

static void Reverse(int *ring, int count)
{
    for (int i = 0, j = count - 1; i < j; i++, j--)
    {
        int t = ring[i];
        ring[i] = ring[j];
        ring[j] = t;
    }
}

/* Inside or on the edges of the triangle, whichever way it is wound. */
static int InTriangle(const Plane *plane, double ax, double ay, double bx, double by, double cx, double cy, double px, double py)
{
    double sign = Cross2(ax, ay, bx, by, cx, cy) < 0 ? -1 : 1;
    return sign * Cross2(ax, ay, bx, by, px, py) >= -plane->areaTolerance
        && sign * Cross2(bx, by, cx, cy, px, py) >= -plane->areaTolerance
        && sign * Cross2(cx, cy, ax, ay, px, py) >= -plane->areaTolerance;
}

/* Whether the point lies in the interior corner of the counter-clockwise polygon at position k. */
static int LocallyInside(const Plane *plane, const IntList *polygon, int k, double px, double py)
{
    int previous = polygon->items[(k + polygon->count - 1) % polygon->count];
    int vertex = polygon->items[k];
    int next = polygon->items[(k + 1) % polygon->count];
    double leftOfIncoming = Cross2(plane->x[previous], plane->y[previous], plane->x[vertex], plane->y[vertex], px, py);
    double leftOfOutgoing = Cross2(plane->x[vertex], plane->y[vertex], plane->x[next], plane->y[next], px, py);
    if (CrossAt(plane, previous, vertex, next) >= 0)
    {
        return leftOfIncoming >= 0 && leftOfOutgoing >= 0;
    }
    return leftOfIncoming >= 0 || leftOfOutgoing >= 0;
}

static double Tangent(double dx, double dy)
{
    return dx > 0 ? fabs(dy) / dx : HUGE_VAL;
}

/* Joins a clockwise hole into the counter-clockwise polygon by a two-way cut from the hole's rightmost
 * vertex to a polygon vertex it can see, found by casting a ray towards +x. */
static void Bridge(const Plane *plane, IntList *polygon, const int *hole, int holeCount)
{
    int m = 0;
    for (int i = 1; i < holeCount; i++)
    {
        if (plane->x[hole[i]] > plane->x[hole[m]])
        {
            m = i;
        }
    }

    double mx = plane->x[hole[m]];
    double my = plane->y[hole[m]];
    int edge = -1;
    double hitX = HUGE_VAL;
    for (int k = 0; k < polygon->count; k++)
    {
        int a = polygon->items[k];
        int b = polygon->items[(k + 1) % polygon->count];
        /* Counter-clockwise, the boundary right of an inner point runs upwards. */
        if (plane->y[a] <= my && my <= plane->y[b] && plane->y[a] < plane->y[b])
        {
            double x = plane->x[a] + (my - plane->y[a]) * (plane->x[b] - plane->x[a]) / (plane->y[b] - plane->y[a]);
            if (x >= mx - plane->lengthTolerance && x < hitX)
            {
                hitX = x;
                edge = k;
            }
        }
    }

    if (edge < 0)
    {
        /* The hole is not inside the outer loop: left out. */
        return;
    }

    int next = (edge + 1) % polygon->count;
    int target = plane->x[polygon->items[edge]] > plane->x[polygon->items[next]] ? edge : next;
    double tx = plane->x[polygon->items[target]];
    double ty = plane->y[polygon->items[target]];
    if (fabs(hitX - tx) > plane->lengthTolerance || fabs(my - ty) > plane->lengthTolerance)
    {
        /* A vertex inside the triangle hole vertex, hit point, edge end hides the edge end; the one
         * closest in angle to the ray is visible. */
        double bestTangent = Tangent(tx - mx, ty - my);
        double bestX = tx;
        for (int k = 0; k < polygon->count; k++)
        {
            double px = plane->x[polygon->items[k]];
            double py = plane->y[polygon->items[k]];
            if (k == target || px - mx <= plane->lengthTolerance
                || !InTriangle(plane, mx, my, hitX, my, tx, ty, px, py) || !LocallyInside(plane, polygon, k, mx, my))
            {
                continue;
            }

            double tangent = Tangent(px - mx, py - my);
            if (tangent < bestTangent || (tangent == bestTangent && px < bestX))
            {
                bestTangent = tangent;
                bestX = px;
                target = k;
            }
        }
    }

    /* A point the polygon passes twice (an earlier cut) is joined where the hole lies in its corner. */
    if (!LocallyInside(plane, polygon, target, mx, my))
    {
        for (int k = 0; k < polygon->count; k++)
        {
            if (Same2(plane, polygon->items[k], polygon->items[target]) && LocallyInside(plane, polygon, k, mx, my))
            {
                target = k;
                break;
            }
        }
    }

    IntList joined = { 0, 0, 0 };
    for (int i = 0; i <= target; i++)
    {
        AddInt(&joined, polygon->items[i]);
    }
    for (int i = 0; i <= holeCount; i++)
    {
        AddInt(&joined, hole[(m + i) % holeCount]);
    }
    AddInt(&joined, polygon->items[target]);
    for (int i = target + 1; i < polygon->count; i++)
    {
        AddInt(&joined, polygon->items[i]);
    }
    free(polygon->items);
    *polygon = joined;
}

static int IsEar(const Plane *plane, const IntList *ring, int previous, int current, int next)
{
    int a = ring->items[previous];
    int b = ring->items[current];
    int c = ring->items[next];
    for (int k = 0; k < ring->count; k++)
    {
        int p = ring->items[k];
        if (k == previous || k == current || k == next || Same2(plane, p, a) || Same2(plane, p, b) || Same2(plane, p, c))
        {
            continue;
        }
        if (InTriangle(plane, plane->x[a], plane->y[a], plane->x[b], plane->y[b], plane->x[c], plane->y[c], plane->x[p], plane->y[p]))
        {
            return 0;
        }
    }
    return 1;
}

static void RemoveAt(IntList *ring, int index)
{
    memmove(ring->items + index, ring->items + index + 1, sizeof(int) * (size_t) (ring->count - index - 1));
    ring->count--;
}

static void ClipEars(const Plane *plane, IntList *ring, IntList *faces)
{
    int start = 0;
    while (ring->count >= 3)
    {
        int count = ring->count;
        int removed = 0;
        /* The second pass takes any convex corner, so input the first pass cannot cut still ends. */
        for (int pass = 0; pass < 2 && !removed; pass++)
        {
            for (int step = 0; step < count && !removed; step++)
            {
                int current = (start + step) % count;
                int previous = (current + count - 1) % count;
                int next = (current + 1) % count;
                double cross = CrossAt(plane, ring->items[previous], ring->items[current], ring->items[next]);
                if (fabs(cross) <= plane->areaTolerance)
                {
                    /* A flat corner, a repeated point or the tip of a closed cut encloses nothing. */
                    RemoveAt(ring, current);
                    start = current;
                    removed = 1;
                }
                else if (cross > 0 && (pass == 1 || IsEar(plane, ring, previous, current, next)))
                {
                    AddInt(faces, ring->items[previous]);
                    AddInt(faces, ring->items[current]);
                    AddInt(faces, ring->items[next]);
                    RemoveAt(ring, current);
                    start = current;
                    removed = 1;
                }
            }
        }
        if (!removed)
        {
            return;
        }
    }
}

typedef struct
{
    int start;
    int count;
    double maxX;
} HoleRange;

static int CompareHoles(const void *left, const void *right)
{
    double a = ((const HoleRange *) left)->maxX;
    double b = ((const HoleRange *) right)->maxX;
    return a < b ? 1 : (a > b ? -1 : 0);
}

/* Vertices are the loop points in order (outer loop first); triangles are wound like the outer loop. */
static void BuildMesh(const Element2D *element, MeshCreator *mesh)
{
    for (int l = 0; l < element->loopCount; l++)
    {
        for (int i = 0; i < element->loops[l].count; i++)
        {
            AddPoint(&mesh->vertices, element->loops[l].points[i]);
        }
    }
    if (element->loopCount == 0 || element->loops[0].count < 3)
    {
        return;
    }

    /* Newell's normal of the outer loop; the plane axes are chosen so the outer loop runs counter-clockwise. */
    const PointList *outer = &element->loops[0];
    Point3 normal = { 0, 0, 0 };
    for (int i = 0; i < outer->count; i++)
    {
        Point3 a = outer->points[i];
        Point3 b = outer->points[(i + 1) % outer->count];
        normal.x += (a.y - b.y) * (a.z + b.z);
        normal.y += (a.z - b.z) * (a.x + b.x);
        normal.z += (a.x - b.x) * (a.y + b.y);
    }
    double normalLength = Length(normal);
    if (normalLength == 0)
    {
        return;
    }
    normal = Scale(normal, 1 / normalLength);
    Point3 helper = fabs(normal.x) < 0.9 ? (Point3) { 1, 0, 0 } : (Point3) { 0, 1, 0 };
    Point3 axisX = CrossProduct(helper, normal);
    axisX = Scale(axisX, 1 / Length(axisX));
    Point3 axisY = CrossProduct(normal, axisX);

    int total = mesh->vertices.count;
    Plane plane;
    plane.x = (double *) malloc(sizeof(double) * (size_t) total);
    plane.y = (double *) malloc(sizeof(double) * (size_t) total);
    double minX = HUGE_VAL, maxX = -HUGE_VAL, minY = HUGE_VAL, maxY = -HUGE_VAL;
    for (int i = 0; i < total; i++)
    {
        Point3 offset = Sub(mesh->vertices.points[i], outer->points[0]);
        plane.x[i] = Dot(offset, axisX);
        plane.y[i] = Dot(offset, axisY);
        minX = fmin(minX, plane.x[i]);
        maxX = fmax(maxX, plane.x[i]);
        minY = fmin(minY, plane.y[i]);
        maxY = fmax(maxY, plane.y[i]);
    }
    double size = fmax(maxX - minX, maxY - minY);
    plane.lengthTolerance = size * 1e-9;
    plane.areaTolerance = size * size * 1e-12;

    IntList polygon = { 0, 0, 0 };
    for (int i = 0; i < outer->count; i++)
    {
        AddInt(&polygon, i);
    }
    if (RingArea(&plane, polygon.items, polygon.count) < 0)
    {
        Reverse(polygon.items, polygon.count);
    }

    /* Later loops are holes, joined rightmost first so a later hole can bridge onto one already joined. */
    int *holeIndexes = (int *) malloc(sizeof(int) * (size_t) (total > 0 ? total : 1));
    HoleRange *holes = (HoleRange *) malloc(sizeof(HoleRange) * (size_t) element->loopCount);
    int holeCount = 0;
    int offset = outer->count;
    for (int l = 1; l < element->loopCount; l++)
    {
        int count = element->loops[l].count;
        if (count >= 3)
        {
            HoleRange range = { offset, count, -HUGE_VAL };
            for (int i = 0; i < count; i++)
            {
                holeIndexes[offset + i] = offset + i;
                range.maxX = fmax(range.maxX, plane.x[offset + i]);
            }
            double area = RingArea(&plane, holeIndexes + offset, count);
            if (fabs(area) > plane.areaTolerance)
            {
                if (area > 0)
                {
                    Reverse(holeIndexes + offset, count);
                }
                holes[holeCount++] = range;
            }
        }
        offset += count;
    }
    qsort(holes, (size_t) holeCount, sizeof(HoleRange), CompareHoles);
    for (int h = 0; h < holeCount; h++)
    {
        Bridge(&plane, &polygon, holeIndexes + holes[h].start, holes[h].count);
    }

    ClipEars(&plane, &polygon, &mesh->faces);

    free(polygon.items);
    free(holes);
    free(holeIndexes);
    free(plane.x);
    free(plane.y);
}

/* ---- exported functions ---- */

SG_EXPORT void SG_CALL DeleteSA(void *obj)
{
    if (obj == NULL)
    {
        return;
    }
    if (*(int *) obj == KIND_ELEMENT)
    {
        Element2D *element = (Element2D *) obj;
        for (int l = 0; l < element->loopCount; l++)
        {
            free(element->loops[l].points);
        }
        free(element->loops);
        free(element->current.points);
    }
    else if (*(int *) obj == KIND_MESH)
    {
        MeshCreator *mesh = (MeshCreator *) obj;
        free(mesh->vertices.points);
        free(mesh->faces.items);
    }
    free(obj);
}

SG_EXPORT void *SG_CALL New2DElement(void)
{
    Element2D *element = (Element2D *) calloc(1, sizeof(Element2D));
    element->kind = KIND_ELEMENT;
    return element;
}

SG_EXPORT void SG_CALL LoopDone(void *element2D)
{
    Element2D *element = (Element2D *) element2D;
    PointList loop = element->current;
    memset(&element->current, 0, sizeof(PointList));
    if (loop.count > 1 && SamePoint(loop.points[0], loop.points[loop.count - 1]))
    {
        loop.count--;
    }
    if (loop.count < 3)
    {
        free(loop.points);
        return;
    }
    if (element->loopCount == element->loopCapacity)
    {
        element->loopCapacity = element->loopCapacity ? element->loopCapacity * 2 : 4;
        element->loops = (PointList *) realloc(element->loops, sizeof(PointList) * (size_t) element->loopCapacity);
    }
    element->loops[element->loopCount++] = loop;
}

SG_EXPORT void SG_CALL Add2DLine(void *element2D, GeomVertexStruct head, GeomVertexStruct end)
{
    Element2D *element = (Element2D *) element2D;
    AppendToLoop(element, ToPoint(head));
    AppendToLoop(element, ToPoint(end));
}

/* The arc runs from head through middle to end on the circle through the three points. */
SG_EXPORT void SG_CALL Add2DCircleArc(void *element2D, GeomVertexStruct head, GeomVertexStruct middle, GeomVertexStruct end)
{
    Element2D *element = (Element2D *) element2D;
    Point3 a = ToPoint(head);
    Point3 b = ToPoint(middle);
    Point3 c = ToPoint(end);
    Point3 u = Sub(b, a);
    Point3 v = Sub(c, a);
    Point3 w = CrossProduct(u, v);
    double wSquared = Dot(w, w);
    Point3 center;
    Point3 normal;
    double sweep;

    AppendToLoop(element, a);
    if (SamePoint(a, c) && !SamePoint(a, b))
    {
        /* A full circle: middle is opposite head; its plane is taken as the one nearest to horizontal. */
        center = Scale(Add(a, b), 0.5);
        Point3 d = Scale(u, 1 / Length(u));
        Point3 up = { 0, 0, 1 };
        normal = Sub(up, Scale(d, Dot(up, d)));
        if (Length(normal) < 1e-9)
        {
            Point3 side = { 0, 1, 0 };
            normal = Sub(side, Scale(d, Dot(side, d)));
        }
        normal = Scale(normal, 1 / Length(normal));
        sweep = 2 * 3.14159265358979323846;
    }
    else if (wSquared <= 1e-24 * Dot(u, u) * Dot(v, v))
    {
        /* The three points are in line: two straight pieces. */
        AppendToLoop(element, b);
        AppendToLoop(element, c);
        return;
    }
    else
    {
        /* Circumcentre of the triangle head, middle, end. */
        Point3 term = Add(Scale(CrossProduct(w, u), Dot(v, v)), Scale(CrossProduct(v, w), Dot(u, u)));
        center = Add(a, Scale(term, 1 / (2 * wSquared)));
        normal = Scale(w, 1 / sqrt(wSquared));
        Point3 r0 = Sub(a, center);
        Point3 r2 = Sub(c, center);
        /* Travelling head, middle, end turns counter-clockwise about the normal of the triangle. */
        sweep = atan2(Dot(CrossProduct(r0, r2), normal), Dot(r0, r2));
        if (sweep <= 0)
        {
            sweep += 2 * 3.14159265358979323846;
        }
    }

    Point3 r0 = Sub(a, center);
    Point3 side = CrossProduct(normal, r0);
    int segments = (int) ceil(sweep / ArcStep);
    if (segments < 2)
    {
        segments = 2;
    }
    for (int i = 1; i < segments; i++)
    {
        double t = sweep * i / segments;
        AppendToLoop(element, Add(center, Add(Scale(r0, cos(t)), Scale(side, sin(t)))));
    }
    AppendToLoop(element, c);
}

SG_EXPORT void *SG_CALL NewMeshCreator(void *element2D)
{
    Element2D *element = (Element2D *) element2D;
    MeshCreator *mesh = (MeshCreator *) calloc(1, sizeof(MeshCreator));
    mesh->kind = KIND_MESH;
    if (element->current.count > 0)
    {
        /* A loop still open is closed as LoopDone would. */
        LoopDone(element);
    }
    BuildMesh(element, mesh);
    return mesh;
}

SG_EXPORT int SG_CALL GetMeshVertexCount(void *meshCreator)
{
    return ((MeshCreator *) meshCreator)->vertices.count;
}

SG_EXPORT void SG_CALL GetMeshVertex(void *meshCreator, int index, GeomVertexStruct *vertex)
{
    MeshCreator *mesh = (MeshCreator *) meshCreator;
    memset(vertex, 0, sizeof(GeomVertexStruct));
    if (index >= 0 && index < mesh->vertices.count)
    {
        vertex->id = index;
        vertex->x = mesh->vertices.points[index].x;
        vertex->y = mesh->vertices.points[index].y;
        vertex->z = mesh->vertices.points[index].z;
    }
}

SG_EXPORT int SG_CALL GetMeshFaceCount(void *meshCreator)
{
    return ((MeshCreator *) meshCreator)->faces.count / 3;
}

SG_EXPORT void SG_CALL GetMeshFaceVertices(void *meshCreator, int index, int *vertexA, int *vertexB, int *vertexC)
{
    MeshCreator *mesh = (MeshCreator *) meshCreator;
    *vertexA = *vertexB = *vertexC = 0;
    if (index >= 0 && index < mesh->faces.count / 3)
    {
        *vertexA = mesh->faces.items[3 * index];
        *vertexB = mesh->faces.items[3 * index + 1];
        *vertexC = mesh->faces.items[3 * index + 2];
    }
}
