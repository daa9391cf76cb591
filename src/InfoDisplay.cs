/*
 * Shows the key-binding help plus live car and pedestrian counts and limits on the attached Text.
 * The text is enabled only while MEPCONTROL.mostrarInfo is on. It is rebuilt every frame from
 * MEPAI_Traffic_System_Controller, including a line that depends on whether better player
 * detection is on.
 */
using UnityEngine;
using UnityEngine.UI;


public class InfoDisplay : MonoBehaviour
{
    Text texto; //Texto com info

    string textoTemp;

    void Awake()
    {
        texto = GetComponent<Text>();
    }
    // Update is called once per frame
    void Update()
    {
        // Visibility follows the flag every frame, and when the flag is off the text is not
        // rebuilt at all.
        texto.enabled = MEPCONTROL.mostrarInfo;

        if (MEPCONTROL.mostrarInfo)
        {
            // Counts are concatenated fresh each frame as current/max, e.g. 35/100.
            textoTemp = "GAMESITE.EXAMPLE - DEVELOPMENT VERSION (WIP) by Joao Exemplo (JEX) - F1/F3/F4: Câmeras (WASD + Shift move na F4; bt direito libera do bus) - TAB: centralizar cam - F12: céu (+SHIFT: aleatório) - F11: dia/noite - F10: chuva"

            +"\n0: Mostrar/ocultar isso - 1: reduzir visibilidade (+SHIFT: aumentar) - 2 e 3: campo de visão - 4: visão próxima - F9: luz da rua"

            +"\nTotal de carros: " + MEPAI_Traffic_System_Controller.currentCars + "/" + MEPAI_Traffic_System_Controller.maxCars + " 6 e 7: aumentar/reduzir limite (+SHIFT: de 100 em 100) - 8: tirar todos (+SHIFT: zerar)"

            +"\nTotal de pedestres: " + MEPAI_Traffic_System_Controller.currentPeds + "/" + MEPAI_Traffic_System_Controller.maxPeds + " F6 e F7: aumentar/reduzir limite (+SHIFT: de 100 em 100) - 8 também tira todos"

            +"\nM: Ativar motor - N: neutro - R: ré - Ponto: freio de mão - Letra O: Dirigir com mouse - F5/F6/F7/F8 ou /*-: Portas - Ctrl ou Botão do Meio do Mouse: Girar visualização na cam F1";

            textoTemp += "\nP: Screenshot - Esc: Pausar - Backspace: Alternar veículo - Enter: Recarregar jogo (em caso de bug, colisão, etc) - Alt + F4: Sair - Alt: Ocultar cursor - Page Up/Down: trocar skin";
            // The message matches the flag's value in this frame.
            if (MEPAI_Traffic_System_Controller.MEPAI_MelhorDetecaoDoPlayer)
            {
                textoTemp += "\nMelhor detecção do ônibus do jogador ativada. Aperte PauseBreak para desativar (ganha fps).";
            }
            else
            {
                textoTemp += "\nMelhor detecção do ônibus do jogador desativada (só vão evitar o player bem de frente, não de lado). Aperte PauseBreak para ativar.";
            }

            textoTemp += "\nVERSÃO DE TESTES - TUDO O QUE VOCÊ VÊ ESTÁ SUJEITO A ALTERAÇÕES (OBJETOS, GRÁFICOS, MAPA ETC)";

            // Assigned only in the visible branch, so the last text stays stored while hidden.
            texto.text = textoTemp;
        }
    }
}
