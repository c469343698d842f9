// Right-click menus of the back office's file manager (Admin_File): tables itemMenu and itemMenu2.
function showMenuAt(id){var e=window.event,m=document.getElementById(id);closeMenu();if(!m)return;m.style.left=e.pageX+'px';m.style.top=e.pageY+'px';m.style.display='';}
function showMenu(){showMenuAt('itemMenu');}
function showMenu2(){showMenuAt('itemMenu2');}
function closeMenu(){var a=['itemMenu','itemMenu2'],i,m;for(i=0;i<2;i++){m=document.getElementById(a[i]);if(m)m.style.display='none';}}
