/*
 * Switches a street light's real Light and up to two fake light objects on at night or in rain, as
 * read from MEPCONTROL. A repeating check invoked by name recomputes the on state and, when
 * distance optimisation is on, keeps each kind lit only within its own camera distance, also
 * toggling soft shadows near the camera.
 */
using UnityEngine;

public class luzDaRua : MonoBehaviour {
    public Light luzReal;
    public bool temLuzFake1;
    public bool temLuzFake2;
    public GameObject luzFake1;
    public GameObject luzFake2;

    float distDaCam;
    bool ehPraLigar;
    bool ehPraLigarReal;
    bool ehPraLigarSombras;
    bool ehPraLigarFake;

    Vector3 escalaAndroid = new Vector3(5, 5, 1);

    void Start() {
        // Start delay and repeat interval are random, spreading the checks of many lights across
        // frames.
        InvokeRepeating(MEPCONTROL.strLigaDesligaLuz, UnityEngine.Random.Range(10f, 1f), UnityEngine.Random.Range(1f, 3f));

        luzReal.enabled = (MEPCONTROL.EhNoite || MEPCONTROL.TahChovendo);

        if (MEPCONTROL.TemLuzReal() && MEPCONTROL.TahUsandoEfeitos()) {
            // Applied once at Start, so a range of 10 becomes 15.
            luzReal.range = (luzReal.range * 1.5f);
        }

        if (!MEPCONTROL.usarSombrasDeNoite)
            luzReal.shadows = LightShadows.None;

        if (temLuzFake1) {
            luzFake1.transform.localScale = escalaAndroid;
            luzFake1.SetActive(MEPCONTROL.EhNoite || MEPCONTROL.TahChovendo);
        }

        if (temLuzFake2) {
            luzFake2.transform.localScale = escalaAndroid;
            luzFake2.SetActive(MEPCONTROL.EhNoite || MEPCONTROL.TahChovendo);
        }
    }

    void LigaDesligaLuz() {
        ehPraLigar = (MEPCONTROL.EhNoite || MEPCONTROL.TahChovendo);
        if (MEPCONTROL.otimizarLuzesDistantes) {
            if (ehPraLigar) {
                distDaCam = Vector3.Distance(MEPCONTROL.transformCamera.position, transform.position);
                // Real and fake lights use separate thresholds, so a light can show only its fake
                // objects at a middle distance.
                ehPraLigarReal = (distDaCam <= MEPCONTROL.distLuzRealPraAtivar);
                ehPraLigarFake = (distDaCam <= MEPCONTROL.distLuzFakePraAtivar);
            } else {
                ehPraLigarReal = false;
                ehPraLigarFake = false;
            }
        } else {
            ehPraLigarReal = ehPraLigar;
            ehPraLigarFake = ehPraLigar;
        }


        if (MEPCONTROL.TemLuzReal()) {
            luzReal.enabled = ehPraLigarReal;
            // Shadows are updated only while the real light is on and night shadows are enabled;
            // otherwise they keep their last setting.
            if (ehPraLigarReal && MEPCONTROL.usarSombrasDeNoite) {
                ehPraLigarSombras = (Vector3.Distance(MEPCONTROL.transformCamera.position, transform.position) <= MEPCONTROL.distLuzRealPraAtivarSobras);
                if (ehPraLigarSombras)
                    luzReal.shadows = LightShadows.Soft;
                else
                    luzReal.shadows = LightShadows.None;
            }
        }

        if (temLuzFake1)
            luzFake1.SetActive(ehPraLigarFake);

        if (temLuzFake2)
            luzFake2.SetActive(ehPraLigarFake);
    }
}
