/*
 * Checks the front-end scene's showcase ship. The main camera keeps it in view and ends at a fixed
 * distance while the ship moves along z, the camera stays put once its orbit script is off, and
 * the r and b keys recolour the ship's material.
 */
using UnityEngine;
using Xunit;

// Jobs: the front end's camera circling the ship that sails on, and the ship's colour keys.
public class FrontEndSceneTests : Game
{
    [Fact]
    public void CameraCirclesTheShipAsItSailsOn()
    {
        Transform ship = GameObject.Find("FE_Ship").transform, camera = GameObject.Find("Main Camera").transform;
        float shipZ = ship.position.z;

        Run("frames 50");

        // Fifty frames move the ship 50 units along z, one unit per frame. A cosine above 0.999
        // means the camera's forward vector points at the ship.
        Assert.Equal(shipZ + 50, ship.position.z, 3);
        Assert.NotEqual(0f, camera.position.x);
        Vector3 toShip = ship.position - camera.position;
        float cos = (toShip.x * camera.forward.x + toShip.y * camera.forward.y + toShip.z * camera.forward.z) / Vector3.Distance(ship.position, camera.position);
        Assert.True(cos > 0.999f, "the camera looks at the ship");

        Run("frames 550");
        // After 600 frames in all, the distance matches the length of (0, 5, -20), √425 ≈ 20.62.
        Assert.Equal(Vector3.Distance(new Vector3(), new Vector3(0, 5, -20)), Vector3.Distance(ship.position, camera.position), 2);

        Run("set \"Main Camera\" FE_CameraOrbitaroundShip scriptActive false");
        Vector3 still = camera.localPosition;
        Run("frames 5");
        Assert.True(still == camera.localPosition);
    }

    [Fact]
    public void ColourKeysRecolourTheShip()
    {
        // Red is still shown a frame after the r key, so a colour holds until another key sets a
        // new one.
        Assert.Equal(new[] { "material = RGBA(1.000, 0.000, 0.000, 1.000)", "material = RGBA(1.000, 0.000, 0.000, 1.000)",
            "material = RGBA(0.000, 0.000, 1.000, 1.000)" },
            Run("key r", "frames 1", "show FE_Ship Renderer material",
                "frames 1", "show FE_Ship Renderer material",
                "key b", "frames 1", "show FE_Ship Renderer material"));
    }
}
