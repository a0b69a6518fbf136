/*
 * Builds a flat quad mesh on a copy of a prefab and formats a mesh's data as text. The prefab must
 * have a MeshFilter, which receives the new mesh.
 */
using UnityEngine;

public class GeomUtil {
    
    // 2D平面を生成（幅、高さ）
    public static GameObject createPlane2D(GameObject prefab ,float width, float height) {
        
        GameObject planeObj =(GameObject) GameObject.Instantiate( prefab );
        
        Mesh mesh = new Mesh();
        Vector3[] vertices = new Vector3[4];
        Vector3[] normals = new Vector3[4];
        Vector2[] uv = new Vector2[4];
        
        // Corners are centered on the origin in the XY plane, in order top-left, bottom-left,
        // bottom-right, top-right; width 2 and height 1 put them at (±1, ±0.5).
        vertices[0]=new Vector3(-width/2,height/2,0);
        vertices[1]=new Vector3(-width/2,-height/2,0);
        vertices[2]=new Vector3(width/2,-height/2,0);
        vertices[3]=new Vector3(width/2,height/2,0);
        mesh.vertices = vertices;
        
        normals[0]=new Vector3(0, 0, -1);
        normals[1]=new Vector3(0, 0, -1);
        normals[2]=new Vector3(0, 0, -1);
        normals[3]=new Vector3(0, 0, -1);
        
        // calc uv.
        uv[0]=new Vector2(0, 1);
        // Each corner takes the matching texture corner, so the whole texture maps once onto the
        // quad.
        uv[1]=new Vector2(0, 0);
        uv[2]=new Vector2(1, 0);
        uv[3]=new Vector2(1, 1);
        
        mesh.normals=new Vector3[4];
        mesh.uv = new Vector2[4];
        mesh.normals = normals;
        mesh.uv=uv;
        
        // Top-left, top-right, bottom-left, then bottom-left, top-right, bottom-right: both wind
        // clockwise seen from -Z, the side the normals face.
        mesh.triangles = new int[] {0,3,1, 1,3,2};
        
        planeObj.GetComponent<MeshFilter>().mesh = mesh;
        
        return planeObj;
    }
    
    
    public static string dumpMeshToString( Mesh mesh ) {

        string mesg = string.Empty;

        // Expects normals and uv to hold an entry for every vertex.
        int nbVertices = mesh.vertices.Length;
        mesg = "nbVertices=" + nbVertices+ "\n";
        for(int i=0; i<nbVertices; i++) {
            mesg += "vertex[" + i + "]:";
            mesg += "position(" + mesh.vertices[i].x + "," + mesh.vertices[i].y + "," + mesh.vertices[i].z + ")";
            mesg += " ";
            mesg += "normal(" + mesh.normals[i].x + "," + mesh.normals[i].y + "," + mesh.normals[i].z + ")";
            mesg += " ";
            mesg += "uv(" +  mesh.uv[i].x + "," + mesh.uv[i].y + ")" ;
            mesg += "\n";
        }
        
        // Three indices per triangle, so the quad's 6 indices report 2 triangles.
        int nbTriangles = mesh.triangles.Length/3;
        mesg += "nbTriangles=" + nbTriangles+ "\n";
        for(int i=0; i<nbTriangles; i++) {
            mesg += "triangle[" + i + "]:";
            mesg += "(" + mesh.triangles[i*3] + "," + mesh.triangles[i*3+1] + "," + mesh.triangles[i*3+2] + ")\n";
        }
        
        return mesg;
    }
    
}
